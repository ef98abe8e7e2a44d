using System.Runtime.InteropServices;

namespace ixbeTra
{
    /// <summary>
    /// 播放声音的类，使用Windows自带的winmm播放声音，可以播放MP3
    /// </summary>
    class MP3Player
    {
        /// <summary>
        /// 声音文件的完整路径和文件名
        /// </summary>
        public string FilePath;

        /// <summary>
        /// 外部处理播放器声音
        /// </summary>
        /// <param name="lpstrCommand">表达式</param>
        /// <param name="lpstrReturnString">返回的字符串</param>
        /// <param name="uReturnLength">返回字符串的长度</param>
        /// <param name="hwndCallback">返回参数（一般填0）</param>
        /// <returns>返回执行结果</returns>
        [DllImport("winmm.dll", EntryPoint = "mciSendString", CharSet = CharSet.Auto)]
        private static extern int mciSendString(
            string lpstrCommand,//播放语句
            string lpstrReturnString,//返回的字符串
            int uReturnLength,//返回的字符串的长度
            int hwndCallback//返回的参数，一般填0
            );

        /// <summary>
        /// 普通的播放声音的方法，只播放一次，不循环
        /// </summary>
        public void Play()
        {
            // Closes every MCI device opened by this process, so that the alias "media" is free to
            // open again. All instances share that one alias, so only one sound plays at a time.
            mciSendString("close all", "", 0, 0);
            // The path is quoted, so a space in it does not end it.
            mciSendString("open \"" + FilePath + "\" alias media", "", 0, 0);
            // Without a wait flag, play returns at once and the sound goes on in the background.
            mciSendString("play media", "", 0, 2);
        }

        /// <summary>
        /// 播放声音，将声音设置为最大以后循环播放该声音文件
        /// </summary>
        public void PlayRepeat()
        {
            mciSendString("close all", "", 0, 0);
            mciSendString("open \"" + FilePath + "\" alias media", "", 0, 0);
            mciSendString("setaudio media volume to 100", "", 0, 0);
            // Repeat keeps playing until Pause or Stop is called, or another Play closes the
            // device.
            mciSendString("play media repeat", "", 0, 2);
        }
        /// <summary>
        /// 将声音设置为对应的大小
        /// </summary>
        /// <param name="volumn">声音大小</param>
        public void setVolumn(int volumn)
        {
            // Acts on whatever is currently open under the "media" alias. If nothing is open, the
            // command has no device to act on.
            mciSendString("setaudio media volume to " + volumn, "", 0, 0);
        }

        /// <summary>
        /// 暂停播放声音
        /// </summary>
        public void Pause()
        {
            mciSendString("pause media", "", 0, 0);
        }

        /// <summary>
        /// 停止播放声音
        /// </summary>
        public void Stop()
        {
            // Closes the device instead of only stopping it. Pause and setVolumn do nothing useful
            // until Play or PlayRepeat opens the file again.
            mciSendString("close media", "", 0, 0);
        }

    }
}
