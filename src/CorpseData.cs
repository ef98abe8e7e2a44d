using System;
using System.Collections.Generic;
using System.IO;
using System.Management;

namespace ixbeTra
{
    /// <summary>
    /// The word lists, monsters and shots that the windows share, and the sounds they play.
    /// </summary>
    static class CorpseData
    {
        /// <summary>
        /// allWordList holds the words still to come, seletedWordList those already brought on
        /// screen, disableWordList the forgotten ones and spelledWordList the hits.
        /// </summary>
        public static List<Word> allWordList = new List<Word>();
        public static List<Word> seletedWordList = new List<Word>();
        public static List<Word> disableWordList = new List<Word>();
        public static List<Word> spelledWordList = new List<Word>();
        public static List<Corpse> corpseList = new List<Corpse>();
        public static List<Bullet> bulletList = new List<Bullet>();

        /// <summary>
        /// The voice file that playEnglishVoice plays, set just before its delayed call.
        /// </summary>
        public static string wordPath = "";
        public static int iceCount = 0;

        private static Random random = new Random();
        private static MP3Player mp3Player = new MP3Player();

        public static void clearAll()
        {
            allWordList.Clear();
            seletedWordList.Clear();
            disableWordList.Clear();
            spelledWordList.Clear();
            corpseList.Clear();
            bulletList.Clear();
        }

        /// <summary>
        /// The forgotten words become the new pool, and the counts start again from zero.
        /// </summary>
        public static void playDisableWord()
        {
            allWordList.Clear();
            allWordList.AddRange(disableWordList);
            disableWordList.Clear();
            seletedWordList.Clear();
            spelledWordList.Clear();
        }

        /// <summary>
        /// The name of one folder under images/corpse, picked at random.
        /// </summary>
        public static string getCropseType()
        {
            string[] types = Directory.GetDirectories("images/corpse");
            return Path.GetFileName(types[random.Next(types.Length)]);
        }

        public static void spPlayMusic(string path)
        {
            System.Media.SoundPlayer sp = new System.Media.SoundPlayer(path);
            sp.Play();
        }

        public static void playVoiceOnly(string path)
        {
            mp3Player.FilePath = path;
            mp3Player.Play();
        }

        public static void playEnglishVoice()
        {
            playVoiceOnly(wordPath);
        }

        /// <summary>
        /// The ProcessorId of the machine's processor, as hexadecimal text.
        /// </summary>
        public static string GetCpuInfo()
        {
            string cpuInfo = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select ProcessorId from Win32_Processor");
            foreach (ManagementObject mo in searcher.Get())
            {
                cpuInfo = mo["ProcessorId"].ToString();
                break;
            }
            return cpuInfo;
        }
    }
}
