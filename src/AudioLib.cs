/*
 * Plays WAV sounds held as resource streams without blocking the caller. SoundPlayer plays PCM
 * data; a WAV in another encoding is written to a temporary file and played by WPF's MediaPlayer.
 * The players are kept in static fields so that they are not collected while they play.
 */
using System;
using System.IO;
using System.Media;
using System.Windows.Media;

namespace CsLib
{
    public static class AudioLib
    {
        private static SoundPlayer s_soundPlayer;
        private static MediaPlayer s_mediaPlayer;

        public static void PlaySoundResource(UnmanagedMemoryStream sound)
        {
            // The streams are shared, so each play starts again from the beginning.
            sound.Position = 0;
            s_soundPlayer = new SoundPlayer(sound);
            s_soundPlayer.Play();
        }

        public static void PlaySoundResourceEvenIfNotPCM(UnmanagedMemoryStream sound)
        {
            try
            {
                PlaySoundResource(sound);
            }
            catch (InvalidOperationException)
            {
                // SoundPlayer refuses a WAV that is not PCM.
                string path = Path.Combine(Path.GetTempPath(), "CsLib" + Guid.NewGuid().ToString("N") + ".wav");
                sound.Position = 0;
                using (FileStream file = File.Create(path))
                {
                    sound.CopyTo(file);
                }

                MediaPlayer player = new MediaPlayer();
                player.MediaEnded += (sender, e) => { player.Close(); File.Delete(path); };
                player.Open(new Uri(path));
                player.Play();
                s_mediaPlayer = player;
            }
        }
    }
}
