// Stand-in for NAudio's MMDeviceEnumerator (Windows Core Audio through COM), for hosts without COM:
// the default output's peak meter shows the peak that the stand-in WaveOut just played.
// Only the members RecorderForm calls.
using NAudio.Wave;

namespace NAudio.CoreAudioApi
{
    public enum DataFlow
    {
        Render
    }

    public enum Role
    {
        Console
    }

    public class MMDeviceEnumerator
    {
        public MMDevice GetDefaultAudioEndpoint(DataFlow dataFlow, Role role)
        {
            return new MMDevice();
        }
    }

    public class MMDevice
    {
        public AudioMeterInformation AudioMeterInformation
        {
            get { return new AudioMeterInformation(); }
        }
    }

    public class AudioMeterInformation
    {
        public float MasterPeakValue
        {
            get { return WaveOut.PeakValue; }
        }
    }
}
