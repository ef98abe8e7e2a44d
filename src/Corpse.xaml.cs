/*
 * A UserControl that shows one word's Chinese text as a walking sprite on a Canvas and files that
 * word into a CorpseData list when it leaves. The canvas constructor loads the sprite's GIF frames
 * and styles the label. Each call to moveCorpse steps the sprite 2 units left and shows the next
 * frame. Once it reaches ToLeft, it removes itself and calls Dispose, which puts the word into
 * spelledWordList or disableWordList according to IsSpelled. IsSpelled therefore has to be set
 * before the sprite reaches its target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ixbeTra
{
    /// <summary>
    /// Corpse.xaml 的交互逻辑
    /// </summary>
    public partial class Corpse : UserControl
    {
        public Corpse()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The canvas constructor calls this method, but the parameterless constructor does not, so
        /// a control built that way keeps the label styling from XAML.
        /// </summary>
        public void init()
        {
            tbWord.FontSize = 20;
            
            tbWord.FontFamily = new System.Windows.Media.FontFamily("黑体");
            tbWord.FontWeight = System.Windows.FontWeights.Bold;
            tbWord.Foreground = System.Windows.Media.Brushes.Red;
            
        }


        /// <summary>
        /// Index into images of the frame to draw next; moveCorpse wraps it back to 0 when it
        /// reaches images.Count.
        /// </summary>
        int index = 0;
        /// <summary>
        /// moveCorpse only has a case for "left", so any other value makes each call do nothing.
        /// </summary>
        private string runForward = "left";//向left方向运动
        private int iceCount = 40;
        
       /// <summary>
       /// Chooses which CorpseData list Dispose files the word into.
       /// </summary>
       private bool isSpelled = false;

        public bool IsSpelled
        {
            get { return isSpelled; }
            set { isSpelled = value; }
        }

        List<BitmapImage> images = new List<BitmapImage> { };

        Random random = new Random();
        /// <summary>
        /// 构造方法
        /// </summary>

        public Corpse(Canvas canvas, Word word, string corpseType)
        {
            InitializeComponent();

            this.canvas = canvas;

            wordInfo = word;            
            tbWord.Text = wordInfo.WordChinese;
            // Probes js0.gif to js19.gif under the type's folder. Missing numbers are skipped and
            // a frame that throws while loading is dropped, so images may hold fewer than 20
            // frames.
            for (int i = 0; i < 20; i++)
            {
                if (File.Exists("images/corpse/" + corpseType + "/js" + i + ".gif"))
                {
                    try
                    {
                        images.Add(new BitmapImage(new Uri("images/corpse/" + corpseType + "/js" + i + ".gif", UriKind.Relative)));
                    }
                    catch (Exception)
                    {
                        
                    }
                }
            }

            init();
        }
        
       

        /// <summary>
        /// X coordinate where walking stops; moveCorpse disposes the sprite once Left is no longer
        /// greater than this.
        /// </summary>
        double toLeft = 0;//走到哪里

        public double ToLeft
        {
            get { return toLeft; }
            set { toLeft = value; }
        }
        /// <summary>
        /// Starts at 0 like toLeft, so Left must be set above ToLeft before the first moveCorpse
        /// call; otherwise that call disposes the sprite at once.
        /// </summary>
        double left = 0;//左坐标

        public double Left
        {
            get { return left; }
            set { left = value; }
        }
        double top = 0;//上坐标

        public double Top
        {
            get { return top; }
            set { top = value; }
        }
       
        string corpseType;

        public string CorpseType
        {
            get { return corpseType; }
            set { corpseType = value; }
        }
        private int lifeValue;

        public int LifeValue
        {
            get { return lifeValue; }
            set { lifeValue = value; }
        }

        internal Word WordInfo
        {
            get { return wordInfo; }
            set { wordInfo = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public string RunForward
        {
            get { return runForward; }
            set { runForward = value; }
        }

        public int IceCount
        {
            get { return iceCount; }
            set { iceCount = value; }
        }

        private bool isDisposed = false;

        public bool IsDisposed
        {
            get { return isDisposed; }
            set { isDisposed = value; }
        }

        Point wordPoint1 = new Point(3, 50);
        Point wordPoint2 = new Point(3, 70);

        /// <summary>
        /// Example: with Left 500 and ToLeft 100, 200 calls bring Left to 100. The next call finds
        /// 100 &gt; 100 false and disposes.
        /// </summary>
        public void moveCorpse()
        {
            switch (runForward)
            {
                case "left":
                    if (left > toLeft) {
                        left -= 2;
                        this.SetValue(Canvas.LeftProperty, left);
                        this.Background = new ImageBrush(images[index]);
                        try
                        {
                            // Within 220 units of the target, each step picks one of 0, 1 or 2 at
                            // random. On 0 (one time in three) the English word is shown next to
                            // the Chinese, so the hint flickers on and off as the sprite nears.
                            if ((left - toLeft) < 220)
                            {
                                if (random.Next(3) == 0)
                                {
                                    tbWord.Text = wordInfo.WordChinese + "      " + wordInfo.WordEnglish;
                                }
                                else
                                {
                                    tbWord.Text = wordInfo.WordChinese;    
                                }
                               
                            }

                        }
                        catch (Exception)
                        {
                            
                        }
                        index++;
                        if (index >= images.Count) { index = 0; }
                    }
                    else {
                        // The flag is set and the control is detached here; Dispose then files the
                        // word and removes it from corpseList.
                        isDisposed = true;
                        canvas.Children.Remove(this);
                        Dispose();
                    }
                    break;
            }
        }

        /// <summary>
        /// An unspelled word is added to disableWordList, and WordInfo is then cleared, so a repeat
        /// call does not add it again. A spelled word is added to spelledWordList. Either way the
        /// control leaves the canvas and CorpseData.corpseList.
        /// </summary>
        public void Dispose()
        {
            if (!isSpelled && wordInfo != null)
            {
                CorpseData.disableWordList.Add(this.WordInfo);
                this.WordInfo = null;
            }

            if (this.IsSpelled && wordInfo != null)
            {
                CorpseData.spelledWordList.Add(wordInfo);
            }
            this.IsDisposed = true;
            canvas.Children.Remove(this);
            CorpseData.corpseList.Remove(this);
            
        }
        /// <summary>
        /// Only the canvas constructor assigns this; Dispose and moveCorpse both remove the control
        /// from it.
        /// </summary>
        Canvas canvas;

        

        
 
        Word wordInfo;

        
       

    }
}
