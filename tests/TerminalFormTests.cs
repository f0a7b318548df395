/*
 * Checks TerminalForm against Device instances. A "prg" device on /dev/ttyUSB23 answers with a
 * two-line display that the plus, ENTER, minus and ESC buttons change. The exchange, including
 * STX, ETX, the text read up to DC1 and the port closing, is written to log.txt in the current
 * directory. With an "nrt" device the form shows the no-answer text instead of a panel.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PRS.Tests
{
    public class TerminalFormTests
    {
        [Fact]
        public void KeysChangeTheDisplayAndTheExchangeIsLogged()
        {
            // Deleted first so the asserts read only this run's log.
            File.Delete("log.txt");
            using (Device device = new Device("prg", "/dev/ttyUSB23"))
            {
                Ui.Run(() =>
                {
                    TerminalForm form = new TerminalForm(device.Port, true);
                    form.Show();
                    TextBox display = Ui.Get<TextBox>(form, "tbDisplay");
                    Assert.Equal("Lautstaerke\r\n1/3 Wert: 5", display.Text);
                    Ui.Get<Button>(form, "btnPlus").PerformClick();
                    Assert.Equal("Klingelzeit s\r\n2/3 Wert: 20", display.Text);
                    Ui.Get<Button>(form, "btnENTER").PerformClick();
                    Ui.Get<Button>(form, "btnMinus").PerformClick();
                    // After ENTER the minus key edits the value (20 to 19), and ESC returns to the
                    // item line still showing 19.
                    Assert.Equal("Klingelzeit s\r\nAendern: 19", display.Text);
                    Ui.Get<Button>(form, "btnESC").PerformClick();
                    Assert.Equal("Klingelzeit s\r\n2/3 Wert: 19", display.Text);
                    form.Close();
                });
            }
            string log = File.ReadAllText("log.txt");
            Assert.Contains(": STX", log);
            Assert.Contains(": ReadToDC1: \"Klingelzeit s\r\nAendern: 19\"", log);
            Assert.Contains(": ETX", log);
            // The port closing is logged as well, so the log is read only after the form and the
            // device are gone.
            Assert.Contains(": Port geschlossen", log);
        }

        [Fact]
        public void NoPanelBehindThePortIsShown()
        {
            using (Device device = new Device("nrt", "/dev/ttyUSB24"))
            {
                Ui.Run(() =>
                {
                    TerminalForm form = new TerminalForm(device.Port, false);
                    form.Show();
                    Assert.Equal("Das Gerät antwortet nicht!", Ui.Get<TextBox>(form, "tbDisplay").Text);
                    form.Close();
                });
            }
        }
    }
}
