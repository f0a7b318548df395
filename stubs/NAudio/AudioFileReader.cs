// Stand-in for NAudio's AudioFileReader, for hosts without NAudio's Windows codecs:
// it reads WAV files only, through NAudio.Core's WaveFileReader.
namespace NAudio.Wave
{
    public class AudioFileReader : WaveStream
    {
        private readonly WaveFileReader reader;

        public AudioFileReader(string fileName)
        {
            this.reader = new WaveFileReader(fileName);
        }

        public override WaveFormat WaveFormat
        {
            // Gives the file's own format, unlike NAudio, whose AudioFileReader reports 32-bit
            // IEEE float samples.
            get { return this.reader.WaveFormat; }
        }

        public override long Length
        {
            get { return this.reader.Length; }
        }

        public override long Position
        {
            get { return this.reader.Position; }
            set { this.reader.Position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.reader.Read(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.reader.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
