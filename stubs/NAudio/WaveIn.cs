// Stand-in for NAudio's WaveIn (winmm.dll), for hosts without a sound card or winmm.dll:
// the stand-in microphone records silence. Only the members RecorderForm calls.
using System;
using System.Windows.Forms;

namespace NAudio.Wave
{
    public class WaveIn : IDisposable
    {
        private readonly Timer timer = new Timer();
        private DateTime recorded;

        public WaveFormat WaveFormat { get; set; }

        public event EventHandler<WaveInEventArgs> DataAvailable;

        public WaveIn()
        {
            this.timer.Interval = 100;
            this.timer.Tick += this.TimerTick;
        }

        public void StartRecording()
        {
            this.recorded = DateTime.Now;
            this.timer.Start();
        }

        public void StopRecording()
        {
            this.timer.Stop();
        }

        /// <summary>
        /// Raised on the form's thread about every 100 ms with the silence recorded since the last
        /// tick, in the format set.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            int bytes = (int)((DateTime.Now - this.recorded).TotalSeconds * this.WaveFormat.AverageBytesPerSecond);
            bytes -= bytes % this.WaveFormat.BlockAlign;
            this.recorded = this.recorded.AddSeconds((double)bytes / this.WaveFormat.AverageBytesPerSecond);
            byte[] buffer = new byte[bytes];
            if (this.WaveFormat.BitsPerSample == 8)
            {
                // 8-bit PCM is unsigned: silence is the middle value.
                for (int i = 0; i < buffer.Length; i++)
                {
                    buffer[i] = 128;
                }
            }
            if (this.DataAvailable != null)
            {
                this.DataAvailable(this, new WaveInEventArgs(buffer, buffer.Length));
            }
        }

        public void Dispose()
        {
            this.timer.Dispose();
        }
    }
}
