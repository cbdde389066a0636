/*
 * Plays audio through DirectX AudioVideoPlayback inside a user control. Play stores the path and
 * title, and ReadyForPlay loads the audio from a local file or else from a URL, applies the
 * volume, and starts both playback and songtimer. Each timer tick copies the playback position
 * into the progress label and the seek bar, and stops and rewinds when the position reaches the
 * duration. The play, stop, mute and slider handlers all act on the one shared music object, and
 * isTicking tells a user seek apart from the timer moving the bar.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Core.Properties;
using Telrilin.DesktopManager.Media.Audio;

namespace Telrilin.AudioPlayer
{
    public partial class MusicPlayer : UCPlayer
    {
        /// <summary>
        /// An empty path means nothing has been handed to Play yet, and the play, stop and
        /// StopCurrentPlay handlers return early on it.
        /// </summary>
        string filePath = "";
        /// <summary>
        /// Replaced on every Play call, which disposes the previous instance first; it is set to
        /// null when loading fails.
        /// </summary>
        public Microsoft.DirectX.AudioVideoPlayback.Audio music;

        private const string ERROR_PLAY_CORRUPT = "This file seems to be either unsupported or corrupted!";
        private const string ERROR_PLAY_EXIST = "This file seems to be either existed or corrupted!";
        #region Construtor



        public MusicPlayer()
        {
            InitializeComponent();
            
        }

        #endregion
        #region EmbedUI

        #region Play Core Controll



        /// <summary>
        /// While true, every volume path forces the minimum of -10000 regardless of the volume
        /// slider.
        /// </summary>
        bool isMute = false;
        /// <summary>
        /// Set only around the timer's own write to the seek bar, so tbMusicTacker_ValueChanged can
        /// skip seeking.
        /// </summary>
        bool isTicking = false;
        #endregion
        #endregion

        #region private controller

        /// <summary>
        /// Any load failure leaves music null and returns with no message. Later failures show
        /// ERROR_PLAY_CORRUPT instead.
        /// </summary>
        private void ReadyForPlay()
        {
            try
            {
                try
                {
                    // Paths that are not an existing local file are treated as URLs, so a bad
                    // local path surfaces as a Uri or load exception.
                    if (File.Exists(filePath))
                    {
                        
                        music = Microsoft.DirectX.AudioVideoPlayback.Audio.FromFile(filePath);
                        
                    }
                    else
                    {
                        music = Microsoft.DirectX.AudioVideoPlayback.Audio.FromUrl(new Uri(filePath));
                    }
                }
                catch
                {
                    music = null;
                    return;
                }

                lblTotal.Text = Formatnum(music.Duration);
                // The seek bar works in whole seconds; a 183.6 second track gives a maximum of
                // 184.
                tbMusicTacker.Maximum = Convert.ToInt32(music.Duration);
                if (isMute)
                {
                    music.Volume = -10000;
                }
                else
                {
                    // Volume is in hundredths of a decibel, from -10000 up to 0. A slider at 50
                    // gives (100-50)*-20 = -1000, and 100 gives 0. The lowest nonzero step, 1,
                    // still gives only -1980, so 0 is pinned to -10000 to silence it.
                    music.Volume = (100 - Convert.ToInt32(tbVolumnTacker.Value)) * -20;

                    if (tbVolumnTacker.Value == 0)
                    {
                        music.Volume = -10000;
                    }

                }

                try
                {
                    // Stopping before playing makes a freshly loaded track start from the
                    // beginning with the timer reset.
                    music.Stop();
                    songtimer.Stop();

                }
                catch
                {
                    MessageBox.Show(ERROR_PLAY_CORRUPT, "Music Player");
                    return;
                }


                btnStart.BackgroundImage = Resources.start;
                // This assignment fires tbMusicTacker_ValueChanged with isTicking false, so it
                // also seeks to position 0.
                tbMusicTacker.Value = 0;
                lblProgress.Text = Formatnum(music.CurrentPosition);
                try
                {
                    music.Play();
                    songtimer.Start();

                }
                catch
                {
                    MessageBox.Show(ERROR_PLAY_CORRUPT, "Music Player");
                    return;
                }

                if (music.Playing) btnStart.BackgroundImage = Resources.start;
                else btnStart.BackgroundImage = Resources.stop;
            }
            catch
            {
                MessageBox.Show(ERROR_PLAY_CORRUPT, "Music Player");
            }
        }

        /// <summary>
        /// Rounds to whole seconds and pads only the seconds part. For example, 125.6 becomes 126,
        /// which gives "2:06", and 3725 gives "62:05". Convert.ToInt32 rounds halves to even, so
        /// 2.5 shows as "0:02".
        /// </summary>
        private string Formatnum(double secondz)
        {

            int second;
            second = Convert.ToInt32(secondz);
            string firsnumstring, secondnumstring;
            int firstnum = second / 60;
            firsnumstring = firstnum.ToString();
            secondnumstring = (second % 60).ToString();
            if (second % 60 < 10) secondnumstring = "0" + secondnumstring;
            return firsnumstring + ":" + secondnumstring;


        }
        #region Event Call

        #region Play Core Controll
        /// <summary>
        /// Toggles between Play and Pause. Pause keeps the position, so the next click resumes from
        /// there. The icon is then chosen from the actual Playing state rather than the branch
        /// taken.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(filePath)) return;

            try
            {
                if (!music.Playing)
                {
                    music.Play();
                    songtimer.Start();
                }
                else
                {
                    music.Pause();
                    songtimer.Stop();
                }
                if (music.Playing)
                {

                    btnStart.BackgroundImage = Resources.start;
                }
                else btnStart.BackgroundImage = Resources.stop;
            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message, "Music Player");
            }

        }

        /// <summary>
        /// Unlike pause, this rewinds, and resetting the bar to 0 also seeks there through its
        /// ValueChanged handler.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(filePath)) return;
            

            try
            {
                music.Stop();
                songtimer.Stop();
                btnStart.BackgroundImage = Resources.stop;
                tbMusicTacker.Value = 0;
                lblProgress.Text = Formatnum(music.CurrentPosition);
            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message, "Music Player");
            }

        }

        /// <summary>
        /// Lets callers outside the control halt playback and the timer. Failures are swallowed so
        /// this can be called whatever state the player is in.
        /// </summary>
        public void StopCurrentPlay()
        {
            if (String.IsNullOrEmpty(filePath)) return;


            try
            {
                music.Stop();

                songtimer.Stop();

            }
            catch
            {

            }
        }

        #endregion
        #region  UI Operation


        /// <summary>
        /// Runs at the Windows Forms timer default of 100 ms, since no Interval is set. Any
        /// exception, such as one from music being null, is swallowed on every tick.
        /// </summary>
        private void songtimer_Tick(object sender, EventArgs e)
        {
            try
            {
                lblProgress.Text = Formatnum(music.CurrentPosition);
                // The bar follows the track here; isTicking keeps its ValueChanged from seeking.
                isTicking = true;
                tbMusicTacker.Value = Convert.ToInt32(music.CurrentPosition);
                isTicking = false;
                // End of track is detected only by exact equality of position and duration.
                if (music.CurrentPosition == music.Duration)
                {
                    try
                    {
                        music.Stop();
                        songtimer.Stop();

                    }
                    catch (Exception exe)
                    {
                        MessageBox.Show(exe.Message, "Music Player");
                    }
                    btnStart.BackgroundImage = Resources.stop;
                    // Written with isTicking false, so this reset also seeks the stopped track
                    // back to 0.
                    tbMusicTacker.Value = 0;
                    lblProgress.Text = Formatnum(music.CurrentPosition);
                }

                
            }
            catch
            {
            }

        }

        

        #endregion
        #endregion
        #endregion

        

        /// <summary>
        /// Uses the same slider-to-decibel mapping as ReadyForPlay. Errors are swallowed, so moving
        /// the slider with no track loaded has no effect on playback.
        /// </summary>
        private void tbVolumnTacker_ValueChanged(object sender, EventArgs e)
        {
            if (isMute == true)
            {

                try { music.Volume = -10000; }
                catch { }
            }
            else
            {
                try
                {
                    music.Volume = (100 - Convert.ToInt32(tbVolumnTacker.Value)) * -20;

                    if (tbVolumnTacker.Value == 0)
                    {
                        music.Volume = -10000;
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Any exception from ReadyForPlay's unprotected parts reaches the ERROR_PLAY_EXIST message
        /// here.
        /// </summary>
        public override void Play(string fileUrl, string title)
        {

            try
            {
                if (music != null)
                {
                    music.Dispose();
                }
                filePath = fileUrl;
                lblTitle.Text = title;
                ReadyForPlay();
            }
            catch
            {
                MessageBox.Show(ERROR_PLAY_EXIST, "Music Player");
            }

        }

        private void btnVoice_Click(object sender, EventArgs e)
        {
            // The mute state is kept even with no track loaded, so ReadyForPlay applies it to the
            // next track.
            isMute = !isMute;
            if (isMute == true)
            {
                try
                {
                    btnVoice.BackgroundImage = Resources.sound_stop;
                    if (music != null)
                        music.Volume = -10000;
                }
                catch
                {

                }
            }
            else
            {
                try
                {
                    // Unmuting recomputes the volume from the slider rather than restoring a saved
                    // value.
                    music.Volume = (100 - Convert.ToInt32(tbVolumnTacker.Value)) * -20;

                    if (tbVolumnTacker.Value == 0)
                    {
                        music.Volume = -10000;
                    }
                }
                catch
                {

                }
            }
        }

        private void btnStart_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // The hover icon follows the playing state, and MouseLeave picks the matching
                // non-hover icon.
                if (music != null && music.Playing)
                {
                    btnStart.BackgroundImage = Resources.start_hover;
                }
                else
                {
                    btnStart.BackgroundImage = Resources.stop_hover;
                }
            }
            catch { }
        }

        private void btnStart_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (music != null && music.Playing)
                {
                    btnStart.BackgroundImage = Resources.start;
                }
                else
                {
                    btnStart.BackgroundImage = Resources.stop;
                }
            }
            catch { }
        }

        private void btnStop_MouseHover(object sender, EventArgs e)
        {
            btnStop.BackgroundImage = Resources.audio_close_hover;
        }

        private void btnStop_MouseLeave(object sender, EventArgs e)
        {
            btnStop.BackgroundImage = Resources.audio_close;
        }

        private void btnVoice_MouseHover(object sender, EventArgs e)
        {
            // Skipping while muted keeps the sound_stop icon from being replaced by the hover
            // icons.
            if (isMute) return;
            btnVoice.BackgroundImage = Resources.sound_hover;
        }

        private void btnVoice_MouseLeave(object sender, EventArgs e)
        {
            if (isMute) return;
            btnVoice.BackgroundImage = Resources.sound;
        }

        private void tbMusicTacker_ValueChanged(object sender, EventArgs e)
        {
            if (isTicking) return;
            try
            {
                // The slider value is in seconds, the same unit as CurrentPosition, so it can be
                // written through directly.
                music.CurrentPosition = tbMusicTacker.Value;
            }
            catch { }
        }
    }
}
