/*
 * UserControl whose code adds only public toLeft and toTop fields, both starting at 0.
 */
using System.Windows;
using System.Windows.Controls;

namespace ixbeTra
{
    /// <summary>
    /// Hummer.xaml 的交互逻辑
    /// </summary>
    public partial class Hummer : UserControl
    {
        public Hummer()
        {         
            InitializeComponent();
        }

        public double toLeft = 0;
        public double toTop = 0;
    }
}
