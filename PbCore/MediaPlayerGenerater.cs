/*
 * Opens the MP4 in Windows Media Player when the player's install directory can be read from the
 * registry. Otherwise it falls back to the shell open inherited from MP4NormalGenerater.
 */
using System.Diagnostics;

namespace PbCore
{
    public class MediaPlayerGenerater : MP4NormalGenerater
    {
        public MediaPlayerGenerater(string mp4Name) : base(mp4Name) { }

        protected override void CoreShow()
        {
            try
            {
                // Any exception while starting the player, such as wmplayer.exe missing from that
                // directory, falls back to the shell open.
                GenerateMediaPlayer();
            }
            catch
            {
                base.CoreShow();
            }
        }

        private void GenerateMediaPlayer()
        {
            // An empty file name opens nothing, not even through the fallback.
            if (string.IsNullOrEmpty(MP4Name))
            {
                return;
            }
            if (string.IsNullOrEmpty(MediaPlayerPath) == false)
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                // The executable path and the file argument are both quoted so that spaces in
                // either survive.
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("\"" + MediaPlayerPath + "\\wmplayer.exe\"");
                startInfo.Arguments = "\"" + MP4Name + "\"";
                process.StartInfo = startInfo;
                process.Start();
            }
            else
            {
                base.CoreShow();
            }
        }

        public string MediaPlayerPath
        {
            get
            {
                // Read from the local machine registry on every access; the value is not cached.
                string mediaPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "SOFTWARE\\Microsoft\\MediaPlayer", "Installation Directory");//Microsoft Windows Media Player
                return mediaPath;               
            }
        }


    }
}
