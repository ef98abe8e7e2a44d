/*
 * Displays the value from CorpseData.GetCpuInfo on load and checks the entered registration code
 * against a number derived from it; on a match it saves that code to reg.txt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace ixbeTra
{
    /// <summary>
    /// WindowRegister.xaml 的交互逻辑
    /// </summary>
    public partial class WindowRegister : Window
    {
        public WindowRegister()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.tbCpuNum.Text = CorpseData.GetCpuInfo();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnRegiest_Click(object sender, RoutedEventArgs e)
        {
            // The text is parsed as hexadecimal, so anything that isn't hex throws here.
            Int64 num1 = Convert.ToInt64(this.tbCpuNum.Text, 16);
            // Integer division truncates toward zero. For example, "F4240" is 1000000, and 1000000
            // / 6666 gives 150. Then 150 - 9876543210 gives -9876543060, and dividing that by 6666
            // gives -1481629.
            string snum123 = ((num1 / 6666 - 9876543210) / 6666).ToString();
            if (this.txtRegNum.Text == snum123)
            {
                // The relative path resolves against the process's current directory.
                File.WriteAllText("reg.txt", snum123);
                MessageBox.Show("注册成功！", "提示");
                this.Close();
            }
            else
                MessageBox.Show("注册码不正确！", "提示");

        }
    }
}
