/*
 * Result window for a finished round, built from CorpseData.spelledWordList and disableWordList.
 * On load it scores the round as the percentage of words spelled, lists both sets of words, and
 * shows the Continue and Save buttons only when some word was missed. A praise panel appears at 95
 * or more and a consolation panel below 70, and the repeating timer hides both. Continue replays
 * the missed words and sets State to 1. Back opens WindowSelect. Every close writes the missed
 * word ids to the disableword table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Text;

namespace ixbeTra
{
    /// <summary>
    /// FormShowScore.xaml 的交互逻辑
    /// </summary>
    public partial class FormShowScore : Window
    {
        public FormShowScore()
        {
            InitializeComponent();
            
            
            // Elapsed fires on a pool thread every 3 s and keeps repeating until the window
            // closes, hiding the praise and consolation overlays shortly after they appear.
            timerShow.Interval = 3000;
            // Enabling the timer here starts the count at construction, before Window_Loaded has
            // shown any overlay.
            timerShow.Enabled = true;
            timerShow.Elapsed += new System.Timers.ElapsedEventHandler(timerShow_Elapsed);
        }

        private System.Timers.Timer timerShow = new System.Timers.Timer();

        void timerShow_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            
            // Elapsed runs off the UI thread, so the panels are changed through the window's
            // Dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
            {
                panJbtm.Visibility = System.Windows.Visibility.Hidden;
                panDpg.Visibility = System.Windows.Visibility.Hidden;
            }));
        }


        /// <summary>
        /// Reused by Back if a caller has already set it; otherwise Back creates a fresh
        /// WindowSelect.
        /// </summary>
        public WindowSelect select;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Example: 8 spelled and 2 missed give 8 × (100 / 10) = 80, shown as "80  分".
            score = Math.Round(CorpseData.spelledWordList.Count * 
                (100.0 / (CorpseData.spelledWordList.Count + CorpseData.disableWordList.Count)), 2);
            labShowScore.Content = score + "  分";
            labKnow.Content = "会拼写的"+CorpseData.spelledWordList.Count+"个";
            labForget.Content = "没记住的"+CorpseData.disableWordList.Count+"个";
            for (int i = 0; i < CorpseData.spelledWordList.Count; i++)
            {
                lbSpelled.Items.Add(CorpseData.spelledWordList[i]);
            }

            for (int i = 0; i < CorpseData.disableWordList.Count; i++)
            {
                lbDisabled.Items.Add(CorpseData.disableWordList[i]);
            }

            // With no missed words there is nothing to replay or save, so both buttons stay
            // hidden.
            if (CorpseData.disableWordList.Count == 0)
            {
                labBtnContinue.Visibility = System.Windows.Visibility.Hidden;
                labBtnSave.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                labBtnContinue.Visibility = System.Windows.Visibility.Visible;
                labBtnSave.Visibility = System.Windows.Visibility.Visible;
            }

            // Scores from 70 up to below 95 show neither overlay.
            if (score >= 95)
            {
                panJbtm.Visibility = System.Windows.Visibility.Visible;
            }
            if (score < 70)
            {
                panDpg.Visibility = System.Windows.Visibility.Visible;
            }
            timerShow.Start();
        }

        /// <summary>
        /// Stays -1 unless Continue sets it to 1 just before closing; callers read it through State
        /// after the window closes.
        /// </summary>
        int state = -1;

        public int State
        {
            get { return state; }
            set { state = value; }
        }
        double score = 0;

     

        /// <summary>
        /// The three labBtnBack handlers, and the matching Save and Continue handlers, swap the
        /// label background between hover, normal and pressed button images.
        /// </summary>
        private void labBtnBack_MouseEnter(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/心3.gif", UriKind.Relative);
            BitmapImage bitmap = new BitmapImage(uri);
            labBtnBack.Background = new ImageBrush(bitmap);
        }

        private void labBtnBack_MouseLeave(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/心2.gif", UriKind.Relative);
            BitmapImage bitmap = new BitmapImage(uri);
            labBtnBack.Background = new ImageBrush(bitmap);
        }

        private void labBtnBack_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Uri uri = new Uri("images/button/心4.gif", UriKind.Relative);
            BitmapImage bitmap = new BitmapImage(uri);
            labBtnBack.Background = new ImageBrush(bitmap);
        }

        /// <summary>
        /// Opens the save dialog modally, so this window waits until the dialog closes.
        /// </summary>
        private void labBtnSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FormUserSave fus = new FormUserSave();
            fus.ShowDialog();
        }

        private void labBtnSave_MouseEnter(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/心3.gif", UriKind.Relative);
            BitmapImage bitmap = new BitmapImage(uri);
            labBtnSave.Background = new ImageBrush(bitmap);
        }

        private void labBtnSave_MouseLeave(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/心2.gif", UriKind.Relative);
            BitmapImage bitmap = new BitmapImage(uri);
            labBtnSave.Background = new ImageBrush(bitmap);
        }

        /// <summary>
        /// playDisableWord runs before Close, and Window_Closing still runs afterwards and records
        /// the missed words.
        /// </summary>
        private void labBtnContinue_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CorpseData.playDisableWord();
            state = 1;
            this.Close();
        }

        private void labBtnContinue_MouseEnter(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/心3.gif", UriKind.Relative);
            BitmapImage bitmap = new BitmapImage(uri);
            labBtnContinue.Background = new ImageBrush(bitmap);
        }

        private void labBtnContinue_MouseLeave(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/心2.gif", UriKind.Relative);
            BitmapImage bitmap = new BitmapImage(uri);
            labBtnContinue.Background = new ImageBrush(bitmap);
        }

        /// <summary>
        /// This window closes first. The selection dialog is then shown modally, so this handler
        /// does not return until that dialog closes.
        /// </summary>
        private void labBtnBack_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            this.Close();
            if(select==null)
            select=new WindowSelect();
            select.ShowDialog();
        }

        /// <summary>
        /// Runs on every close path (Continue, Back or the title bar), so the missed list is
        /// written each time it is non-empty.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The overlay timer repeats, so it is released with the window.
            timerShow.Dispose();
            StringBuilder sb = new StringBuilder();
            if (CorpseData.disableWordList.Count > 0)
            {
                foreach (Word word in CorpseData.disableWordList)
                    sb.Append(word.WordId + ",");
                // Drops the trailing comma: ids 3, 7 and 9 become "3,7,9".
                sb.Remove(sb.Length - 1, 1);
                // The first column is given null and the date is stored as yyyy-MM-dd text.
                string insql = "insert into disableword values(null,'" + sb + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "')";
                DBHelper.execute(insql);
            }


        }
    }
}
