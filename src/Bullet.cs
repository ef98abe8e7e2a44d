/*
 * A WPF image that animates one shot in two phases, one step per moveBullet call. First it climbs
 * 50 units per step until its Canvas top reaches -400. Then it switches to its second frame,
 * follows its target Corpse's left edge and falls 50 per step until it reaches the target's top
 * plus 20. On a hit it shrinks and disposes the target, plays the blast sound and, 200 ms later,
 * that word's voice. The bullet then removes itself from its canvas and from the shared
 * CorpseData.bulletList.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;
using System.Timers;

namespace ixbeTra
{
    class Bullet : Image
    {
        private Corpse target;
        internal Corpse Target
        {
            get { return target; }
            set { target = value; }
        }

        private bool isDisposed;
        public bool IsDisposed
        {
            get { return isDisposed; }
            set { isDisposed = value; }
        }

        /// <summary>
        /// Phase of the flight: "up" until the turning point, then "down".
        /// </summary>
        private string runForward = "up";
        
        private Canvas canvas;
        public Canvas Canvas
        {
            get { return canvas; }
            set { canvas = value; }
        }

        private double toLeft;
        public double ToLeft
        {
            get { return toLeft; }
            set { toLeft = value; }
        }

        private double toTop;
        public double ToTop
        {
            get { return toTop; }
            set { toTop = value; }
        }

        private List<BitmapImage> bulletImageList = new List<BitmapImage>();
        public List<BitmapImage> BulletImageList
        {
            get { return bulletImageList; }
            set { bulletImageList = value; }
        }

        private bool shootStatus = false;
        public bool ShootStatus
        {
            get { return shootStatus; }
            set { shootStatus = value; }
        }

        private System.Media.SoundPlayer sp = new System.Media.SoundPlayer();
        private Word wordInfo;

        internal Word WordInfo
        {
            get { return wordInfo; }
            set { wordInfo = value; }
        }

        public Bullet()
        {
            init();
        }
        

        /// <summary>
        /// Loads animation frames pc1, pc2 and so on from images/bullet/&lt;bulletType&gt;/ and
        /// stops at the first exception. moveBullet later shows index 1, so at least two frames
        /// must load.
        /// </summary>
        public Bullet(Canvas canvas, string bulletType)
        {
            init();

            this.canvas = canvas;
                       
            int i = 1;
            // i runs from 1 to 9, so at most nine frames are kept.
            while (i < 10)
            {
                try
                {
                    bulletImageList.Add(new BitmapImage(new Uri("images/bullet/" + bulletType + "/pc" + i + ".gif", UriKind.Relative)));
                }
                catch (Exception)
                {
                    break;
                }

                i++;
            }

            // Throws if no frame loaded.
            this.Source = this.bulletImageList[0];                    
        } 

        /// <summary>
        /// Does nothing until ShootStatus is true.
        /// </summary>
        public void moveBullet()
        {
            if (ShootStatus == false)
                return;

            switch (runForward)
            {
                case "up":

                    // Starting from a top of 100, ten steps reach -400, and that step starts the
                    // descent.
                    this.SetValue(Canvas.TopProperty,(double)this.GetValue(Canvas.TopProperty) - 50);
                    if ((double)this.GetValue(Canvas.TopProperty) <= -400)
                    {
                        this.Source = this.bulletImageList[1];
                        runForward = "down";
                    }

                    break;

                case "down":

                    // Left is copied from the target on every step, so the bullet tracks a moving
                    // target; Target must be set before the descent.
                    this.SetValue(Canvas.LeftProperty, this.target.Left);
                    ToTop = this.target.Top + 20 ;
                    // Within 50 of ToTop the bullet can overshoot by up to 49 before the next step
                    // counts as a hit.
                    if ((double)this.GetValue(Canvas.TopProperty) < ToTop)
                    {
                        this.SetValue(Canvas.TopProperty,(double)this.GetValue(Canvas.TopProperty) + 50);
                    }
                    else
                    {
                        // Only the first bullet to reach a target does the hit work; later bullets
                        // for the same target just remove themselves.
                        if (target.IsDisposed != true)
                        {
                            target.SetValue(Canvas.LeftProperty, (double)target.GetValue(Canvas.LeftProperty) - 30);
                            target.Height = target.Height / 8;
                            target.Width = 250;

                            string eng = target.WordInfo.WordEnglish;

                            // Built from the first letter, so "apple" gives "voice/a/apple.mp3";
                            // WordEnglish must be non-empty. It is read before the target
                            // reference is cleared.
                            wordPath = "voice/" + eng[0] + "/" + eng + ".mp3"; 
                            target.IsSpelled = true;
                            target.IsDisposed = true;
                            target.Dispose();
                            target = null;
                            CorpseData.spPlayMusic("music/blast.wav");
                            // The voice starts 200 ms after the blast sound is requested.
                            timerPlayLate.Start();
                            
                        }                       
                        canvas.Children.Remove(this);
                        IsDisposed = true;
                        CorpseData.bulletList.Remove(this);
                        
                    } 

                    break;
            }
        }

        private void mdPlayer_MediaEnded(object sender, EventArgs e)
        {

        }

        private void init()
        {                        
            IsDisposed = false;
            this.Width = 80;
            this.Height = 80;

            timerPlayLate.Interval = 200;
            // init runs once per constructor call, so the handler is attached once per bullet.
            timerPlayLate.Elapsed += new ElapsedEventHandler(timerPlayLate_Elapsed);
        }


        private int time = 0;
        /// <summary>
        /// This bullet's own voice file, so another bullet's hit cannot replace it before it plays.
        /// </summary>
        private string wordPath = "";
        private System.Timers.Timer  timerPlayLate = new System.Timers.Timer();
        private void timerPlayLate_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so Invoke moves the playback onto the UI
            // thread. Stopping inside the callback makes the timer fire only once, since it would
            // otherwise repeat every interval.
            this.Dispatcher.Invoke(new Action(()=>{
                CorpseData.playVoiceOnly(wordPath);
                timerPlayLate.Stop();
            }));
        }

        private void bulletTimer_Tick(object sender, EventArgs e)
        {           
            moveBullet();
        }
                            
    }
}
