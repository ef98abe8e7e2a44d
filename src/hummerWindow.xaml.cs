/*
 * Runs a word-matching game: batches of up to 12 English words become clickable labels that slide
 * into panTool, and the same words spawn one at a time as corpses that walk across caGameArea.
 * Pressing a label selects it as the hammer, and pressing a corpse whose English text matches
 * removes both, plays a hammer sound and, 300 ms later, that word's voice file. Each
 * System.Timers.Timer marshals its work onto the UI thread through Dispatcher.Invoke, so all game
 * state changes happen there. Word pools, live corpses and score counts live in the static
 * CorpseData, which the game-over timer checks to load the next batch or show the score dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;
using System.Windows.Resources;

namespace ixbeTra
{
    /// <summary>
    /// hummerWindow.xaml 的交互逻辑
    /// </summary>
    public partial class HummerWindow : Window
    {
        /// <summary>
        /// Window_Closing calls menu.Show(), so this must be assigned before the window closes.
        /// </summary>
        public WindowMenu menu;
        public WindowSelect select = null;
        /// <summary>
        /// The label last pressed; its Tag Word is what corpses are matched against.
        /// </summary>
        Hummer hammer = null;
        private Timer timerCreateCorpse = new Timer();
        private Timer timerCorpseMove = new Timer();
        private Timer timerBeginCount = new Timer();
        private Timer timerGameOver = new Timer();
        private Timer timerLabelMove = new Timer();
        private Timer timerCreateLabel = new Timer();
        /// <summary>
        /// Countdown value shown by timerBeginCount; reset to 5 after each finished game.
        /// </summary>
        private int beginCount = 5;
        private Random random = new Random();
        /// <summary>
        /// While positive, each corpse-move tick freezes movement and spawning and counts this down
        /// by one.
        /// </summary>
        private int iceTime = 0;
        private int createCorpseInterval = 5013;//5013
        private int corpseMoveInterval = 67;//67
        MediaPlayer mdPlayer = new MediaPlayer();
        public Boolean cursorFlag = false;
        public int labelPosition = 180;
        private Timer timerPlayLate = new Timer();
        /// <summary>
        /// Every label of the current batch; wordLabelMoveList keeps only those still sliding
        /// toward their target.
        /// </summary>
        private List<Hummer> wordLabelList = new List<Hummer>();
        private List<Hummer> wordLabelMoveList = new List<Hummer>();
        private List<Corpse> corpseBatchList = new List<Corpse>();
        /// <summary>
        /// Both lists receive the same words from randomSelectWord; the corpse list is drained as
        /// corpses spawn.
        /// </summary>
        private List<Word> wordBatchLabelList = new List<Word>();
        private List<Word> wordBatchCorpseList = new List<Word>();
        /// <summary>
        /// Target x of the next label; each label adds 83 (80 wide plus a 3 px gap), so targets run
        /// 5, 88, 171 and so on.
        /// </summary>
        private double allLabelLeft = 5;
        private List<Image> imageList = new List<Image>();

        /// <summary>
        /// Elapsed runs on a thread-pool thread, which is why every handler below marshals to the
        /// dispatcher before touching controls.
        /// </summary>
        public HummerWindow()
        {
            InitializeComponent();
            this.timerBeginCount.Elapsed += new ElapsedEventHandler(timerBeginCount_Elapsed);
            this.timerLabelMove.Elapsed += new ElapsedEventHandler(timerLabelMove_Elapsed);
            this.timerGameOver.Elapsed += new ElapsedEventHandler(timerGameOver_Elapsed);
            this.timerCorpseMove.Elapsed += new ElapsedEventHandler(timerCorpseMove_Elapsed);
            this.timerCreateCorpse.Elapsed += new ElapsedEventHandler(timerCreateCorpse_Elapsed);
            this.timerPlayLate.Elapsed += new ElapsedEventHandler(timerPlayLate_Elapsed);
            this.mdPlayer.MediaEnded += new EventHandler(mdPlayer_MediaEnded);

            // Intervals are in milliseconds; the create and move intervals are later changed by
            // the speed slider.
            this.timerGameOver.Interval = 1513;
            this.timerCreateCorpse.Interval = createCorpseInterval;
            this.timerBeginCount.Interval = 1001;
            this.timerCorpseMove.Interval = corpseMoveInterval;
            this.timerLabelMove.Interval = 15;
            this.timerPlayLate.Interval = 300;
        }

        /// <summary>
        /// Loops background music by picking one of js0 to js3 at random each time a track ends.
        /// </summary>
        private void mdPlayer_MediaEnded(object sender, EventArgs e)
        {
            mdPlayer.Open(new Uri("music/js" + (random.Next(4)) + ".mp3", UriKind.Relative));
            mdPlayer.Play();
        }

        /// <summary>
        /// Stops itself on its first tick, so it acts as a single 300 ms delay between a kill and
        /// the word's voice.
        /// </summary>
        private void timerPlayLate_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                this.timerPlayLate.Stop();
                CorpseData.playEnglishVoice();
            }));
        }

        private void timerLabelMove_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                wordLabelMove();
            }));
        }

        /// <summary>
        /// Labels are placed at the window's right edge and given a target in toLeft;
        /// timerLabelMove then slides them in.
        /// </summary>
        private void addWordLabel()
        {
            Hummer labelWord;
            for (int i = 0; i < wordBatchLabelList.Count; i++)
            {
                labelWord = new Hummer();
                labelWord.textBlock1.Text = wordBatchLabelList[i].WordEnglish;
                labelWord.Tag = wordBatchLabelList[i];

                labelWord.Height = 110;
                labelWord.Width = 80;
                labelWord.toLeft = allLabelLeft;
                // Example: the first label targets 5, so the next one targets 5 + 80 + 3 = 88.
                allLabelLeft = allLabelLeft + labelWord.Width + 3;
                labelWord.Cursor = Cursors.Hand;
                labelWord.MouseDown += new MouseButtonEventHandler(labelWord_MouseDown);
                wordLabelList.Add(labelWord);
                wordLabelMoveList.Add(labelWord);
                panTool.Children.Add(labelWord);
                labelWord.SetValue(Canvas.LeftProperty, this.Width);
            }
            this.timerLabelMove.Start();
            // The next batch's labels target positions starting at 4.
            allLabelLeft = 4;
        }

        /// <summary>
        /// Linear search by WordId; returns false when no labels exist.
        /// </summary>
        private Boolean wordLabelListContaines(Word word)
        {
            for (int i = 0; i < wordLabelList.Count; i++)
            {
                if (((Word)(wordLabelList[i].Tag)).WordId == word.WordId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each 15 ms tick moves every sliding label 3 px left; a label at or past its target
        /// leaves the move list. A label 795 px from its target needs 265 ticks, about 4 s.
        /// </summary>
        private void wordLabelMove()
        {
            Hummer labelShow;
            for (int i = 0; i < wordLabelMoveList.Count; i++)
            {
                labelShow = wordLabelMoveList[i];
                labelShow.SetValue(Canvas.LeftProperty, (double)labelShow.GetValue(Canvas.LeftProperty) - 3);
                if ((double)labelShow.GetValue(Canvas.LeftProperty) <= labelShow.toLeft)
                {
                    wordLabelMoveList.Remove(labelShow);
                    if (wordLabelMoveList.Count == 0)
                    {
                        // With nothing left to move the timer stops; addWordLabel and nextWords
                        // start it again.
                        this.timerLabelMove.Stop();
                        return;
                    }
                }
            }
        }

        private void timerCreateCorpse_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                createCorpse();
            }));
        }

        /// <summary>
        /// While frozen, spawning stops too; the first unfrozen tick restarts spawning before
        /// moving corpses.
        /// </summary>
        private void timerCorpseMove_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (this.iceTime > 0)
                {
                    this.timerCreateCorpse.Stop();
                    this.iceTime--;
                }
                else
                {
                    if (!timerCreateCorpse.Enabled)
                        this.timerCreateCorpse.Start();
                    for (int i = 0; i < CorpseData.corpseList.Count; i++)
                    {
                        CorpseData.corpseList[i].moveCorpse();
                    }
                }
            }));
        }

        /// <summary>
        /// A random remaining word is removed from the batch, so each batch word spawns once. The
        /// row is 40 × k + 90 for k in 0..9, giving tops from 90 to 450.
        /// </summary>
        private void createCorpse()
        {
            Word wordTemp = null;
            if (wordBatchCorpseList.Count > 0)
            {
                wordTemp = wordBatchCorpseList[random.Next(wordBatchCorpseList.Count)];
                wordBatchCorpseList.Remove(wordTemp);
                Corpse corpse = new Corpse(this.caGameArea, wordTemp, CorpseData.getCropseType());
                corpse.ToLeft = 0;
                corpse.Left = this.Width;
                corpse.SetValue(Canvas.LeftProperty, corpse.Left);
                corpse.Top = 40 * (random.Next(10)) + 90;
                corpse.SetValue(Canvas.TopProperty, corpse.Top);
                this.caGameArea.Children.Add(corpse);
                // Z-order equals Top, so corpses in lower rows draw over those in higher rows.
                corpse.SetValue(Panel.ZIndexProperty, (int)corpse.Top);
                CorpseData.corpseList.Add(corpse);
                corpse.MouseDown += new MouseButtonEventHandler(corpse_MouseDown);
                corpse.MouseUp += new MouseButtonEventHandler(corpse_MouseUp);
                probCorpse.Value = wordBatchCorpseList.Count;
                labNoShow.Content = "还没走出的僵尸：" + wordBatchCorpseList.Count;
            }
            else
            {
                // With the batch used up spawning stops, though the next unfrozen move tick
                // restarts the timer and this branch stops it again.
                this.timerCreateCorpse.Stop();
            }

        }

        private void corpse_MouseUp(object sender, MouseButtonEventArgs e)
        {
            StreamResourceInfo sri = Application.GetResourceStream(new Uri("Images/hammer/hammer1.cur", UriKind.Relative));
            Cursor cur = new Cursor(sri.Stream);
            this.Cursor = cur;
        }

        /// <summary>
        /// Words are compared by English text, not by WordId; nothing happens until a label has
        /// been pressed.
        /// </summary>
        private void corpse_MouseDown(object sender, MouseButtonEventArgs e)
        {

            StreamResourceInfo sri = Application.GetResourceStream(new Uri("Images/hammer/hammer2.cur", UriKind.Relative));
            Cursor cur = new Cursor(sri.Stream);
            this.Cursor = cur;
            if (this.hammer == null || hammer.Tag == null)
                return;
            Corpse corpse = sender as Corpse;
            if (((Word)hammer.Tag).WordEnglish == corpse.WordInfo.WordEnglish)
            {
                killCorpse(corpse);
            }
        }

        /// <summary>
        /// Order matters: a pending voice plays before wordPath is replaced, and the used label
        /// leaves panTool so it cannot be used again. For "apple" the path becomes
        /// voice/a/apple.mp3.
        /// </summary>
        private void killCorpse(Corpse cor)
        {
            // A word still waiting for its voice plays now, before its path is replaced.
            if (this.timerPlayLate.Enabled)
                CorpseData.playEnglishVoice();
            CorpseData.wordPath = "voice/" + cor.WordInfo.WordEnglish[0] + "/" + cor.WordInfo.WordEnglish + ".mp3";
            CorpseData.corpseList.Remove(cor);
            this.panTool.Children.Remove(this.hammer);
            this.caGameArea.Children.Remove(cor);
            cor.IsSpelled = true;
            cor.Dispose();
            CorpseData.spPlayMusic("music/hammer.wav");
            // Stop first, so the 300 ms start again from this kill.
            this.timerPlayLate.Stop();
            this.timerPlayLate.Start();
        }
        /// <summary>
        /// Trace from 5: ticks show four, three, two, one, go; the sixth tick takes the count to -1
        /// with no matching case so "go" stays; the seventh hides the label and stops the timer.
        /// </summary>
        private void timerBeginCount_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (this.beginCount == -1)
                {
                    this.labBeginCount.Visibility = Visibility.Collapsed;
                    this.timerBeginCount.Stop();
                }
                else
                {
                    this.beginCount--;
                    switch (this.beginCount)
                    {
                        case 4:
                            this.labBeginCount.Content = "four";
                            break;
                        case 3:
                            this.labBeginCount.Content = "three";
                            break;
                        case 2:
                            this.labBeginCount.Content = "two";
                            break;
                        case 1:
                            this.labBeginCount.Content = "one";
                            break;
                        case 0:
                            this.labBeginCount.Content = "go";
                            break;
                    }
                    this.labBeginCount.Visibility = Visibility.Visible;
                }
            }));
        }

        /// <summary>
        /// Clears only the batch lists; controls and CorpseData are left as they are.
        /// </summary>
        public void clearAll()
        {
            wordLabelList.Clear();
            wordLabelMoveList.Clear();
            corpseBatchList.Clear();
            wordBatchLabelList.Clear();
            wordBatchCorpseList.Clear();
        }

        /// <summary>
        /// randomSelectWord must run before addWordLabel and before the progress maximum is read,
        /// as both use the filled batch. The total shown is the pool size before this batch is
        /// taken.
        /// </summary>
        public void beginGame()
        {
            labWord.Content = "共有" + (CorpseData.allWordList.Count) + "个单词";
            randomSelectWord();
            addWordLabel();

            this.timerBeginCount.Start();
            this.probCorpse.Maximum = wordBatchCorpseList.Count;
            this.timerCreateCorpse.Start();//产生僵尸
            this.timerCreateLabel.Start();
            this.timerGameOver.Start();
            this.timerCorpseMove.Start();
            this.timerLabelMove.Start();
            labNoShow.Content = "还没走出的僵尸：" + wordBatchCorpseList.Count;
            this.mdPlayer.Open(new Uri("music/js" + (random.Next(4)) + ".mp3", UriKind.Relative));
            this.mdPlayer.Play();
        }

        /// <summary>
        /// The cast throws for any child that is not a Hummer; the catch skips it. After a removal
        /// i is stepped back because the next child has shifted into slot i.
        /// </summary>
        public void nextWords()
        {
            wordBatchCorpseList.Clear();
            wordBatchLabelList.Clear();
            for (int i = 0; i < this.panTool.Children.Count; i++)
            {
                try
                {
                    Hummer hammer = (Hummer)this.panTool.Children[i];
                    if (hammer != null)
                    {
                        this.panTool.Children.Remove(hammer);
                        i--;
                        continue;
                    }
                }
                catch (Exception)
                {
                }
            }
            randomSelectWord();
            addWordLabel();
            this.timerLabelMove.Start();
        }

        /// <summary>
        /// Moves up to 12 random words from the pool into both batch lists and seletedWordList,
        /// ending early when the pool empties. A 30-word pool yields batches of 12, 12 and 6.
        /// </summary>
        public void randomSelectWord()
        {

            for (int i = 0; i < 12; i++)
            {
                if (CorpseData.allWordList.Count <= 0)
                    return;
                int rand = random.Next(CorpseData.allWordList.Count);
                wordBatchLabelList.Add(CorpseData.allWordList[rand]);
                wordBatchCorpseList.Add(CorpseData.allWordList[rand]);
                CorpseData.seletedWordList.Add(CorpseData.allWordList[rand]);
                CorpseData.allWordList.RemoveAt(rand);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            mdPlayer.Volume = sdVolumn.Value;
            beginGame();

            e.Handled = true;
        }

        /// <summary>
        /// Checked about every 1.5 s. The first branch loads the next batch when caGameArea holds
        /// exactly 4 children, words remain, the whole batch has spawned, and every selected word
        /// is counted as disabled or spelled.
        /// </summary>
        private void timerGameOver_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                labScore.Content = "产生过的：" + CorpseData.seletedWordList.Count + "个 ；  不会的: " + CorpseData.disableWordList.Count+ "个 ;    掌握的: " + CorpseData.spelledWordList.Count+"个";

                //产生的单词 = 会的单词 + 不会的单词 (重复出现的天真单词不会被计算)
                #region 所有单词都拼完，         计算得分，
                if (caGameArea.Children.Count == 4 && CorpseData.allWordList.Count > 0 && wordBatchCorpseList.Count == 0 && CorpseData.seletedWordList.Count <= (CorpseData.disableWordList.Count + CorpseData.spelledWordList.Count))
                {
                    nextWords();

                }
                else if (CorpseData.allWordList.Count == 0 && CorpseData.seletedWordList.Count == CorpseData.disableWordList.Count + CorpseData.spelledWordList.Count)
                {

                    this.timerCorpseMove.Stop();
                    this.timerGameOver.Stop();
                    panTool.Children.Clear();
                    FormShowScore formscore = new FormShowScore();
                    formscore.select = select;
                    mdPlayer.Stop();
                    // Win needs more than 95 % spelled: 19 of 20 is exactly 0.95 and plays fail,
                    // 20 of 20 plays win. With both counts zero the ratio is NaN, which also plays
                    // fail.
                    if ((double)CorpseData.spelledWordList.Count / (double)(CorpseData.disableWordList.Count + CorpseData.spelledWordList.Count) > 0.95)
                    {
                        mdPlayer.Volume = sdVolumn.Value;
                        mdPlayer.Open(new Uri("music/win.mp3", UriKind.Relative));
                        mdPlayer.Play();
                    }
                    else
                    {
                        mdPlayer.Volume = sdVolumn.Value;
                        mdPlayer.Open(new Uri("music/fail.mp3", UriKind.Relative));
                        mdPlayer.Play();
                    }
                    formscore.ShowDialog();

                    // A State of 1 restarts the game in place; otherwise the window stays open
                    // with timers stopped.
                    if (formscore.State == 1)
                    {

                        wordBatchLabelList.Clear();
                        this.beginGame();
                        this.timerCorpseMove.Start();
                        mdPlayer.Volume = sdVolumn.Value;
                        mdPlayer.Open(new Uri("music/js" + (random.Next(4)) + ".mp3", UriKind.Relative));
                        mdPlayer.Play();

                    }

                    // Runs in the same dispatcher call as the restart, so the countdown's first
                    // tick, which waits for the UI thread, starts from 5.
                    this.beginCount = 5;
                    CorpseData.iceCount = 0;
                    this.labBeginCount.Visibility = Visibility.Visible;
                    this.labBeginCount.Content = "get ready";


                }
                #endregion
            }));
        }

        /// <summary>
        /// The pressed label becomes the hammer; the cursor shows hammer1 again.
        /// </summary>
        private void labelWord_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StreamResourceInfo sri = Application.GetResourceStream(new Uri("Images/hammer/hammer1.cur", UriKind.Relative));
            Cursor cur = new Cursor(sri.Stream);
            this.Cursor = cur;
            this.hammer = (Hummer)e.Source;
        }
        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            StreamResourceInfo sri = Application.GetResourceStream(new Uri("Images/hammer/hammer1.cur", UriKind.Relative));
            Cursor cur = new Cursor(sri.Stream);
            this.Cursor = cur;
        }

        /// <summary>
        /// Fallback for clicks not handled by a corpse: a TextBlock is walked up through its Grid
        /// to the Corpse. A failed cast or no selected label throws and is caught, so the click
        /// does nothing.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StreamResourceInfo sri = Application.GetResourceStream(new Uri("Images/hammer/hammer2.cur", UriKind.Relative));
            Cursor cur = new Cursor(sri.Stream);
            this.Cursor = cur;
            // The point is taken in caGameArea coordinates, where it is hit-tested, shifted by
            // 15,5. A hit on bare canvas is ignored.
            Point p = Mouse.GetPosition(caGameArea);
            p.X += 15;
            p.Y += 5;
            IInputElement ie = caGameArea.InputHitTest(p);
            if (ie != null)
            {
                Corpse cor = null;
                TextBlock tb = null;
                try
                {
                    if (ie is Canvas)
                        return;
                    if (ie is TextBlock)
                    {
                        tb = (TextBlock)ie;
                        cor = (Corpse)((Grid)tb.Parent).Parent;
                    }
                    if (ie is Grid)
                    {
                        cor = (Corpse)(ie as Grid).Parent;
                    }
                    if (cor != null && cor.WordInfo.WordEnglish == ((Word)this.hammer.Tag).WordEnglish)
                    {
                        killCorpse(cor);
                    }

                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Slider levels 1 to 4 set both intervals; other values keep the current ones. Level 4
        /// spawns every 2513 ms and moves every 77 ms. The new intervals apply to the running
        /// timers at once.
        /// </summary>
        private void sdSpeed_ValueChanged_1(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            switch ((int)sdSpeed.Value)
            {
                case 1:
                    createCorpseInterval = 7013;//7013
                    corpseMoveInterval = 123;//123
                    break;
                case 2:
                    createCorpseInterval = 5013;//5013
                    corpseMoveInterval = 111;//111
                    break;
                case 3:
                    createCorpseInterval = 3213;//3213
                    corpseMoveInterval = 97;//97
                    break;
                case 4:
                    createCorpseInterval = 2513;//2513
                    corpseMoveInterval = 77;//77
                    break;
            }
            this.timerCreateCorpse.Interval = createCorpseInterval;
            this.timerCorpseMove.Interval = corpseMoveInterval;
        }

        /// <summary>
        /// Stops the timers, clears the shared CorpseData and both canvases, then shows the menu
        /// again.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            timerGameOver.Stop();
            timerCreateCorpse.Stop();
            timerCorpseMove.Stop();
            timerBeginCount.Stop();
            timerGameOver.Stop();
            timerLabelMove.Stop();
            timerCreateLabel.Stop();
            CorpseData.clearAll();
            this.caGameArea.Children.Clear();
            this.panTool.Children.Clear();
            menu.Show();
            mdPlayer.Stop();
        }

        /// <summary>
        /// Background music volume follows the slider; game-end and restart also reapply it.
        /// </summary>
        private void sdVolumn_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            mdPlayer.Volume = sdVolumn.Value;
        }
    }
}
