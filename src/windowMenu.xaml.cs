/*
 * Acts as the main menu: each label works as a button whose background image swaps on mouse enter,
 * press and leave, with a register sound played on enter. Releasing the first two labels opens a
 * WindowSelect with a different open key and hides the menu rather than closing it, because
 * closing this window shuts the application down. The help label opens a WindowRegister, and the
 * game-over label closes the menu and so ends the program.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Timers;

namespace ixbeTra
{
    /// <summary>
    /// windowMenu.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMenu : Window
    {
        public WindowMenu()
        {
            InitializeComponent();
        }

        private void labMenuBird_MouseDown(object sender, MouseButtonEventArgs e)
        {
            labMenuBird.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu3-1.gif", UriKind.Relative)));
        }

        private void labMenuBird_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The open value picks which game WindowSelect is asked for; the menu reference lets
            // the game windows show this hidden menu again.
            WindowSelect ws = new WindowSelect();
            ws.open = "mainWindow";
            ws.menu = this;
            ws.Show();
            this.Visibility = Visibility.Hidden;
        }

        private void labHitMouse_MouseUp(object sender, MouseButtonEventArgs e)
        {
            WindowSelect ws = new WindowSelect();
            ws.open = "hammerWindow";
            ws.Show();
            this.Visibility = Visibility.Hidden;
            // Here menu is assigned after Show, unlike the other button, which sets it first.
            ws.menu = this;
        }

        private void labGameOver_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
           
        }

        private void labMenuBird_MouseEnter(object sender, MouseEventArgs e)
        {
            labMenuBird.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu2-1.gif", UriKind.Relative)));
            CorpseData.playVoiceOnly("music/cashreg.wav");
        }

        private void labHitMouse_MouseEnter(object sender, MouseEventArgs e)
        {
            labHitMouse.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu2-2.gif", UriKind.Relative)));
            CorpseData.playVoiceOnly("music/cashreg.wav");
        }

        private void labHitMouse_MouseDown(object sender, MouseButtonEventArgs e)
        {
            labHitMouse.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu3-2.gif", UriKind.Relative)));
            // Pressed state also turns the text red; leaving restores only the background.
            labHitMouse.Foreground = Brushes.Red;
        }

        private void labMenuBird_MouseLeave(object sender, MouseEventArgs e)
        {
            labMenuBird.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu1-1.gif", UriKind.Relative)));
        }

        private void labGameOver_MouseEnter(object sender, MouseEventArgs e)
        {
            labGameOver.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu2-4.gif", UriKind.Relative)));
            CorpseData.playVoiceOnly("music/cashreg.wav");
        }

        private void labGameOver_MouseDown(object sender, MouseButtonEventArgs e)
        {
            labGameOver.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu3-4.gif", UriKind.Relative)));
            labGameOver.Foreground = Brushes.Red;
        }

        private void labGameOver_MouseLeave(object sender, MouseEventArgs e)
        {
            labGameOver.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu1-4.gif", UriKind.Relative)));
        }

        private void labHelp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            labHelp.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu3-3.gif", UriKind.Relative)));
        }

        private void labHelp_MouseEnter(object sender, MouseEventArgs e)
        {
            labHelp.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu2-3.gif", UriKind.Relative)));
            CorpseData.playVoiceOnly("music/cashreg.wav");
        }

        private void labHelp_MouseLeave(object sender, MouseEventArgs e)
        {
            labHelp.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu1-3.gif", UriKind.Relative)));
        }

        private void labHelp_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opened without hiding the menu, so both windows stay visible.
            WindowRegister wr = new WindowRegister();
            wr.Show();
        }

        private void labHitMouse_MouseLeave(object sender, MouseEventArgs e)
        {
            labHitMouse.Background = new ImageBrush(new BitmapImage(new Uri("images/button/menu1-2.gif", UriKind.Relative)));
        }

        /// <summary>
        /// Shuts down the whole application, including any hidden or open game windows.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            
        }
    }
}
