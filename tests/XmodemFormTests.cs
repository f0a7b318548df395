/*
 * Checks XmodemForm's firmware upload with Device instances. An "xmodem" device has its --out file
 * compared with the firmware, and an "nrt" device, which does not answer, is used for the failure
 * messages. Messages in Ui.Dialogs are compared in order once the form steps are done.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PRS.Tests
{
    public class XmodemFormTests
    {
        [Fact]
        public void FirmwareArrivesWholeWithThePaddedLastBlock()
        {
            string firmware = Path.GetTempFileName();
            string received = Path.GetTempFileName();
            // 300 bytes of i * 7 cut to a byte, so the values wrap around past 255.
            byte[] data = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(firmware, data);
            using (Device device = new Device("xmodem", "/dev/ttyUSB25", "--out " + received))
            {
                Ui.Run(() =>
                {
                    XmodemForm form = new XmodemForm(device.Port);
                    form.Show();
                    Ui.Get<TextBox>(form, "tbDatei").Text = firmware;
                    Ui.Get<Button>(form, "btnUpdate").PerformClick();
                    Ui.PumpUntil(() => Ui.Dialogs.Count > 0, 30);
                    // The progress bar must reach 100 by the time the success message appears.
                    Assert.Equal(100, Ui.Get<ProgressBar>(form, "progressBar").Value);
                    form.Close();
                });
            }
            Assert.Equal(new[] { "Es wurden 300 Bytes erfolgreich übertragen!" }, Ui.Dialogs);
            // XMODEM sends 128-byte blocks padded with 0x1A. 300 bytes fill three blocks (384
            // bytes), the last holding 44 data bytes and 84 padding bytes.
            Assert.Equal(data.Concat(Enumerable.Repeat((byte)0x1A, 84)), File.ReadAllBytes(received));
        }

        [Fact]
        public void MissingFileAndSilentDeviceAreReported()
        {
            using (Device device = new Device("nrt", "/dev/ttyUSB26"))
            {
                Ui.Run(() =>
                {
                    XmodemForm form = new XmodemForm(device.Port);
                    form.Show();
                    // First click with an empty name, then with a name that does not exist, then
                    // with the file of the assembly holding XmodemForm, which surely exists, sent
                    // to a device that does not answer.
                    Ui.Get<Button>(form, "btnUpdate").PerformClick();
                    Ui.Get<TextBox>(form, "tbDatei").Text = "fehlt.bin";
                    Ui.Get<Button>(form, "btnUpdate").PerformClick();
                    Ui.Get<TextBox>(form, "tbDatei").Text = typeof(XmodemForm).Assembly.Location;
                    Ui.Get<Button>(form, "btnUpdate").PerformClick();
                    Ui.PumpUntil(() => Ui.Dialogs.Count == 3, 20);
                    form.Close();
                });
            }
            Assert.Equal(new[] { "Es wurde keine Firmware-Datei ausgewählt!", "Die Datei \"fehlt.bin\" wurde nicht gefunden!", "Das Gerät antwortet nicht!" }, Ui.Dialogs);
        }
    }
}
