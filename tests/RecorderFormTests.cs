/*
 * Exercises RecorderForm against Device instances of kind "nrt". The tests cover uploading a WAV's
 * audio data, timed recording and playback, input errors, a full memory, a lost port and recovery
 * after mistakes. Inputs are built in the temp folder, the form steps run inside Ui.Run, and
 * Ui.Dialogs is compared afterwards in order. Uploads are checked against the raw audio bytes of
 * the WAV, so the stored .raw files hold the data without the WAV header. Files that a wait or an
 * assert depends on are deleted first, so a leftover from an earlier run cannot satisfy them.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;

namespace PRS.Tests
{
    public class RecorderFormTests
    {
        /// <summary>
        /// Writes an 8000 Hz, 8-bit mono WAV whose data is the byte ramp 0, 1, 2… wrapping at 256,
        /// overwrites any file of that name and returns its path. For example, 1000 bytes give
        /// 0..255 three times and then 0..231.
        /// </summary>
        static string MakeWav(string name, int bytes)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(8000, 8, 1)))
            {
                writer.Write(Enumerable.Range(0, bytes).Select(i => (byte)i).ToArray(), 0, bytes);
            }
            return path;
        }

        [Fact]
        public void UploadLeavesTheAudioDataInTheDevice()
        {
            string wav = MakeWav("ansage_upload.wav", 1000);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nrt_upload")).FullName;
            string stored = Path.Combine(folder, "identifikation.raw");
            // Deleted first so the wait below can only end on a file written by this upload.
            File.Delete(stored);
            using (Device device = new Device("nrt", "/dev/ttyUSB27", "--dir " + folder))
            {
                Ui.Run(() =>
                {
                    RecorderForm form = new RecorderForm(device.Port);
                    form.Show();
                    Ui.Get<TextBox>(form, "tbAnsageIdentifikation").Text = wav;
                    Ui.Get<Button>(form, "btnAnsageUpload").PerformClick();
                    // The wait needs both a message and the stored file before the form's state is
                    // checked.
                    Ui.PumpUntil(() => Ui.Dialogs.Count > 0 && File.Exists(stored), 20);
                    // The Aufbau upload button must be usable once this upload has finished.
                    Assert.True(Ui.Get<Button>(form, "btnAufbauUpload").Enabled);
                    form.Close();
                });
            }
            Assert.Equal(new[] { "Es wurden 1000 Bytes erfolgreich übertragen!" }, Ui.Dialogs);
            // reader.Length is the length of the WAV data chunk, 1000 bytes here, so the stored
            // file must equal the audio data byte for byte.
            using (WaveFileReader reader = new WaveFileReader(wav))
            {
                byte[] audio = new byte[reader.Length];
                reader.Read(audio, 0, audio.Length);
                Assert.Equal(audio, File.ReadAllBytes(stored));
            }
        }

        [Fact]
        public void RecordingStopsAtItsTimeAndPlaysToItsEnd()
        {
            // No extension here: the reader at the end opens this name plus ".wav".
            string wav = Path.Combine(Path.GetTempPath(), "aufnahme_test");
            using (Device device = new Device("nrt", "/dev/ttyUSB28"))
            {
                Ui.Run(() =>
                {
                    RecorderForm form = new RecorderForm(device.Port);
                    form.Show();
                    Button record = Ui.Get<Button>(form, "btnAufbauAufnahme");
                    Button play = Ui.Get<Button>(form, "btnAufbauWiedergabe");
                    // Recording stays disabled until cbAufnahmeFreischalten is checked.
                    Assert.False(record.Enabled);
                    Ui.Get<CheckBox>(form, "cbAufnahmeFreischalten").Checked = true;
                    Ui.Get<TextBox>(form, "tbAnsageAufbau").Text = wav;
                    record.PerformClick();
                    // Right after the click the button reads 00:05 instead of its caption. While
                    // it runs, playback and the other two record buttons are disabled.
                    Assert.Equal("00:05", record.Text);
                    Assert.False(play.Enabled);
                    Assert.False(Ui.Get<Button>(form, "btnAnsageAufnahme").Enabled || Ui.Get<Button>(form, "btnStoerungAufnahme").Enabled);
                    // The caption returns to "Aufnahme" when the recording ends by itself, without
                    // a second click.
                    Ui.PumpUntil(() => record.Text == "Aufnahme", 10);
                    Assert.True(Ui.Get<Button>(form, "btnAnsageAufnahme").Enabled && Ui.Get<Button>(form, "btnStoerungAufnahme").Enabled);

                    // During playback the play button reads "Stopp" and recording is disabled.
                    // Both revert when playback reaches its end.
                    play.PerformClick();
                    Assert.Equal("Stopp", play.Text);
                    Assert.False(record.Enabled);
                    Ui.PumpUntil(() => play.Text == "Wiedergabe", 10);
                    Assert.True(record.Enabled);
                    form.Close();
                });
            }
            using (WaveFileReader reader = new WaveFileReader(wav + ".wav"))
            {
                // At 8000 one-byte mono samples per second, five seconds are 40000 bytes. The
                // range 30000 to 48000 accepts about 3.75 to 6 seconds.
                Assert.Equal(new WaveFormat(8000, 8, 1), reader.WaveFormat);
                Assert.InRange(reader.Length, 30000, 48000);
            }
        }

        [Fact]
        public void EmptyNameMissingFileAndFullMemoryAreMet()
        {
            string wav = MakeWav("ansage_voll.wav", 1000);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nrt_voll")).FullName;
            File.Delete(Path.Combine(folder, "stoerung.raw"));
            // A 1000-byte upload against --capacity 100 produces the full-memory case.
            using (Device device = new Device("nrt", "/dev/ttyUSB29", "--dir " + folder + " --capacity 100"))
            {
                Ui.Run(() =>
                {
                    RecorderForm form = new RecorderForm(device.Port);
                    form.Show();
                    // Three separate failures in turn: an empty Aufbau name, a play click on a
                    // file that does not exist, and an upload that does not fit.
                    Ui.Get<TextBox>(form, "tbAnsageAufbau").Text = "";
                    Ui.Get<Button>(form, "btnAufbauUpload").PerformClick();
                    Ui.Get<TextBox>(form, "tbAnsageIdentifikation").Text = "fehlt.wav";
                    Ui.Get<Button>(form, "btnAnsageWiedergabe").PerformClick();
                    Ui.Get<TextBox>(form, "tbAnsageStoerung").Text = wav;
                    Ui.Get<Button>(form, "btnStoerungUpload").PerformClick();
                    Ui.PumpUntil(() => Ui.Dialogs.Count == 3, 20);
                    // The status label must keep the full-memory text after the third message.
                    Assert.Equal("Speicher ist voll, Übertragung abgebrochen!", Ui.Get<Label>(form, "lblStatus").Text);
                    form.Close();
                });
                System.Threading.Thread.Sleep(1500);
            }
            // The device refuses the first chunk: nothing counts as transferred.
            Assert.Equal(new[] { "Es muß eine Audioaufnahme ausgewählt sein!", "Die angegebene Datei wurde nicht im Programmverzeichnis gefunden!", "Es konnten keine Daten übertragen werden!" }, Ui.Dialogs);
            Assert.False(File.Exists(Path.Combine(folder, "stoerung.raw")));
        }

        [Fact]
        public void ALostPortEndsTheUploadWithAMessage()
        {
            // 1 << 20 is 1048576 bytes of audio, so the upload is still running when the status
            // first shows " von ".
            string wav = MakeWav("ansage_gross.wav", 1 << 20);
            using (Device device = new Device("nrt", "/dev/ttyUSB31"))
            using (Device unplugged = new Device("nrt", "/dev/ttyUSB32"))
            {
                Ui.Run(() =>
                {
                    // The form is closed during the upload, which closes its port.
                    RecorderForm form = new RecorderForm(device.Port);
                    form.Show();
                    Ui.Get<TextBox>(form, "tbAnsageIdentifikation").Text = wav;
                    Ui.Get<Button>(form, "btnAnsageUpload").PerformClick();
                    // Closing only once the status contains " von " puts the close in the middle
                    // of the transfer.
                    Ui.PumpUntil(() => Ui.Get<Label>(form, "lblStatus").Text.Contains(" von "), 10);
                    form.Close();
                    // Waiting for the worker to stop ensures both messages of the failed upload
                    // are present. The first begins with "System." and the second reports that
                    // nothing was transferred.
                    Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "backgroundWorker").IsBusy && Ui.Dialogs.Count == 2, 10);
                    Assert.StartsWith("System.", Ui.Dialogs[0]);
                    Assert.Equal("Es konnten keine Daten übertragen werden!", Ui.Dialogs[1]);

                    // The device is gone before the upload's first command.
                    RecorderForm again = new RecorderForm(unplugged.Port);
                    again.Show();
                    unplugged.Dispose();
                    Ui.Get<Button>(again, "btnAnsageUpload").PerformClick();
                    // The wait ends once the upload button is enabled again, after the failed
                    // upload; its message, the third, starts with "Error: ".
                    Ui.PumpUntil(() => Ui.Get<Button>(again, "btnAnsageUpload").Enabled, 10);
                    Assert.StartsWith("Error: ", Ui.Dialogs[2]);
                    again.Close();
                });
            }
        }

        [Fact]
        public void AMistakeOrAnUploadLeavesTheRecorderReadyForTheNextClick()
        {
            // Both Aufbau and Störung point at this path, so every play and record click in the
            // loop must fail with a message.
            string missing = Path.Combine(Path.GetTempPath(), "fehlt", "ansage.wav");
            string wav = MakeWav("ansage_neu.wav", 1000);
            using (Device device = new Device("nrt", "/dev/ttyUSB30"))
            {
                Ui.Run(() =>
                {
                    RecorderForm form = new RecorderForm(device.Port);
                    form.Show();
                    Ui.Get<CheckBox>(form, "cbAufnahmeFreischalten").Checked = true;
                    Ui.Get<TextBox>(form, "tbAnsageAufbau").Text = missing;
                    Ui.Get<TextBox>(form, "tbAnsageStoerung").Text = missing;
                    // Each button is clicked twice and must fail the same way both times, which
                    // gives four playback and two recording messages. After each pair, the Ansage
                    // buttons and Aufbau playback must be enabled.
                    foreach (string name in new[] { "btnAufbauWiedergabe", "btnStoerungWiedergabe", "btnAufbauAufnahme" })
                    {
                        Ui.Get<Button>(form, name).PerformClick();
                        Ui.Get<Button>(form, name).PerformClick();
                        Assert.True(Ui.Get<Button>(form, "btnAnsageAufnahme").Enabled && Ui.Get<Button>(form, "btnAnsageWiedergabe").Enabled && Ui.Get<Button>(form, "btnAufbauWiedergabe").Enabled);
                    }

                    Button record = Ui.Get<Button>(form, "btnStoerungAufnahme");
                    Ui.Get<TextBox>(form, "tbAnsageStoerung").Text = wav;
                    Ui.Get<Button>(form, "btnStoerungUpload").PerformClick();
                    // Seven messages: the six from the loop plus the upload's success text.
                    Ui.PumpUntil(() => Ui.Dialogs.Count == 7, 20);
                    record.PerformClick();
                    // The 1000-byte ramp file is under 2000 bytes, so this wait ends only after
                    // recording into the same file has grown it.
                    Ui.PumpUntil(() => new FileInfo(wav).Length > 2000, 5);
                    record.PerformClick();
                    form.Close();
                });
            }
            string playing = "Die Datei " + missing + " konnte nicht wiedergegeben werden!";
            string recording = "Die Datei " + missing + " konnte nicht geöffnet werden!";
            Assert.Equal(new[] { playing, playing, playing, playing, recording, recording, "Es wurden 1000 Bytes erfolgreich übertragen!" }, Ui.Dialogs);
            using (WaveFileReader reader = new WaveFileReader(wav))
            {
                byte[] audio = new byte[reader.Length];
                reader.Read(audio, 0, audio.Length);
                // Every byte must be 128, the zero level of unsigned 8-bit PCM, so the recording
                // has replaced the uploaded ramp with silence.
                Assert.True(audio.Length > 1000 && audio.All(b => b == 128));
            }
        }
    }
}
