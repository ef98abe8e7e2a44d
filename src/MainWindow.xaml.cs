using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;

namespace ixbeTra
{
    /// <summary>
    /// The typing game: each monster shows a Chinese meaning, and typing its English word sends a
    /// shot onto it. The timers run on pool threads, so each handler goes through
    /// Dispatcher.Invoke, as in HummerWindow.
    /// </summary>
    public partial class MainWindow : Window
    {
        public WindowMenu menu;
        public WindowSelect select = null;
        private Timer timerCreateCorpse = new Timer();
        private Timer timerCorpseMove = new Timer();
        private Timer timerGameOver = new Timer();
        private Random random = new Random();
        /// <summary>
        /// The folder under images/bullet that holds the shot's frames.
        /// </summary>
        private string bulletType = "1";

        public MainWindow()
        {
            InitializeComponent();
            this.timerCreateCorpse.Elapsed += new ElapsedEventHandler(timerCreateCorpse_Elapsed);
            this.timerCorpseMove.Elapsed += new ElapsedEventHandler(timerCorpseMove_Elapsed);
            this.timerGameOver.Elapsed += new ElapsedEventHandler(timerGameOver_Elapsed);

            this.timerCreateCorpse.Interval = 5013;
            this.timerCorpseMove.Interval = 67;
            this.timerGameOver.Interval = 1513;
        }

        public void beginGame()
        {
            this.timerCreateCorpse.Start();
            this.timerCorpseMove.Start();
            this.timerGameOver.Start();
            txtWord.Focus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            beginGame();
        }

        private void timerCreateCorpse_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                createCorpse();
            }));
        }

        /// <summary>
        /// Takes one word at random out of the pool and sends its monster in from the right edge
        /// on one of the rows 90 to 450.
        /// </summary>
        private void createCorpse()
        {
            if (CorpseData.allWordList.Count == 0)
                return;
            int rand = random.Next(CorpseData.allWordList.Count);
            Word wordTemp = CorpseData.allWordList[rand];
            CorpseData.allWordList.RemoveAt(rand);
            CorpseData.seletedWordList.Add(wordTemp);
            Corpse corpse = new Corpse(this.caGameArea, wordTemp, CorpseData.getCropseType());
            corpse.ToLeft = 0;
            corpse.Left = this.Width;
            corpse.SetValue(Canvas.LeftProperty, corpse.Left);
            corpse.Top = 40 * (random.Next(10)) + 90;
            corpse.SetValue(Canvas.TopProperty, corpse.Top);
            this.caGameArea.Children.Add(corpse);
            corpse.SetValue(Panel.ZIndexProperty, (int)corpse.Top);
            CorpseData.corpseList.Add(corpse);
        }

        /// <summary>
        /// Both lists are walked from the end, since a monster that reaches the end and a bullet
        /// that lands remove themselves.
        /// </summary>
        private void timerCorpseMove_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                for (int i = CorpseData.corpseList.Count - 1; i >= 0; i--)
                {
                    CorpseData.corpseList[i].moveCorpse();
                }
                for (int i = CorpseData.bulletList.Count - 1; i >= 0; i--)
                {
                    CorpseData.bulletList[i].moveBullet();
                }
            }));
        }

        /// <summary>
        /// Enter fires a shot at the monster whose English word was typed. Bullet marks the hit
        /// when it lands.
        /// </summary>
        private void txtWord_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;
            string text = txtWord.Text.Trim();
            foreach (Corpse corpse in CorpseData.corpseList)
            {
                if (corpse.WordInfo.WordEnglish == text)
                {
                    Bullet bullet = new Bullet(this.caGameArea, bulletType);
                    bullet.Target = corpse;
                    bullet.SetValue(Canvas.LeftProperty, corpse.Left);
                    bullet.SetValue(Canvas.TopProperty, 600.0);
                    bullet.ShootStatus = true;
                    this.caGameArea.Children.Add(bullet);
                    CorpseData.bulletList.Add(bullet);
                    txtWord.Clear();
                    break;
                }
            }
        }

        private void timerGameOver_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                labScore.Content = "产生过的：" + CorpseData.seletedWordList.Count + "个 ；  不会的: " + CorpseData.disableWordList.Count + "个 ;    掌握的: " + CorpseData.spelledWordList.Count + "个";

                // The game ends when the pool is empty and every selected word has been counted.
                if (CorpseData.allWordList.Count == 0 && CorpseData.seletedWordList.Count == CorpseData.disableWordList.Count + CorpseData.spelledWordList.Count)
                {
                    // The timers stop before the modal dialog, so no queued tick re-enters here.
                    this.timerGameOver.Stop();
                    this.timerCreateCorpse.Stop();
                    this.timerCorpseMove.Stop();
                    FormShowScore formscore = new FormShowScore();
                    formscore.select = select;
                    formscore.ShowDialog();
                    if (formscore.State == 1)
                    {
                        this.beginGame();
                    }
                }
            }));
        }

        /// <summary>
        /// menu must have been set by whoever opened this window, because it is shown again here.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            timerGameOver.Stop();
            timerCreateCorpse.Stop();
            timerCorpseMove.Stop();
            CorpseData.clearAll();
            this.caGameArea.Children.Clear();
            menu.Show();
        }
    }
}
