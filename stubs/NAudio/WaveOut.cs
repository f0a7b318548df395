// Stand-in for NAudio's WaveOut (winmm.dll), for hosts without a sound card or winmm.dll:
// it plays to no speaker, in real time on the form's thread, and keeps the peak of what it
// just played for the level meter. Only the members RecorderForm calls.
using System;
using System.Windows.Forms;

namespace NAudio.Wave
{
    public class WaveOut : IDisposable
    {
        /// <summary>
        /// The peak (0 to 1) of the samples played last, 0 when nothing plays.
        /// </summary>
        internal static float PeakValue;

        private readonly Timer timer = new Timer();
        private ISampleProvider samples;
        private float[] buffer = new float[0];
        private DateTime played;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public WaveOut()
        {
            this.timer.Interval = 100;
            this.timer.Tick += this.TimerTick;
        }

        public void Init(IWaveProvider waveProvider)
        {
            this.samples = waveProvider.ToSampleProvider();
        }

        public void Play()
        {
            this.played = DateTime.Now;
            this.timer.Start();
        }

        public void Stop()
        {
            this.timer.Stop();
            PeakValue = 0;
        }

        /// <summary>
        /// Plays what is due since the last tick; PlaybackStopped is raised when the data ends.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            WaveFormat format = this.samples.WaveFormat;
            int count = (int)((DateTime.Now - this.played).TotalSeconds * format.SampleRate) * format.Channels;
            this.played = this.played.AddSeconds((double)count / format.Channels / format.SampleRate);
            if (this.buffer.Length < count)
            {
                this.buffer = new float[count];
            }
            int read = this.samples.Read(this.buffer, 0, count);
            float peak = 0;
            for (int i = 0; i < read; i++)
            {
                peak = Math.Max(peak, Math.Abs(this.buffer[i]));
            }
            PeakValue = peak;
            if (read == 0)
            {
                this.Stop();
                if (this.PlaybackStopped != null)
                {
                    this.PlaybackStopped(this, new StoppedEventArgs());
                }
            }
        }

        public void Dispose()
        {
            this.Stop();
            this.timer.Dispose();
        }
    }
}
