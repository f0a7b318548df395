/*
 * Drives MainForm through its serial port choice. With the saved port setting cleared, a new form
 * lists the sorted port names, marks the empty choice with an error and keeps four menus disabled.
 * Picking the port of a Device on /dev/ttyUSB20 enables those menus and clears the error. Closing
 * through the exit menu must leave that choice for the next MainForm. A second test clicks the
 * info menu and expects exactly one entry, "Info", in Ui.Dialogs once the form is closed.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using PRS.Properties;
using Xunit;

namespace PRS.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartListsThePortsAndKeepsTheChosenOneAcrossExit()
        {
            // The saved port is emptied first so the first form starts without a selection,
            // whatever an earlier run stored.
            MyUserSettings settings = new MyUserSettings();
            settings.SelectedComPort = "";
            settings.Save();
            using (Device device = new Device("prg", "/dev/ttyUSB20"))
            {
                Ui.Run(() =>
                {
                    MainForm form = new MainForm(false);
                    form.Show();
                    ComboBox ports = Ui.Get<ComboBox>(form, "cbComPorts");
                    ErrorProvider mark = Ui.Get<ErrorProvider>(form, "errorProviderComPort");
                    string[] menus = { "menuFirmwareUpdate", "menuPRGTerminal", "menuEmailKonfiguration", "ansagenrecorderToolStripMenuItem" };
                    Assert.Equal(SerialPort.GetPortNames().OrderBy(p => p), ports.Items.Cast<string>());
                    Assert.Null(ports.SelectedItem);
                    Assert.Equal("Seriellen Port auswählen!", mark.GetError(ports));
                    Assert.All(menus, m => Assert.False(Ui.Get<ToolStripMenuItem>(form, m).Enabled));

                    ports.SelectedItem = device.Port;
                    Assert.All(menus, m => Assert.True(Ui.Get<ToolStripMenuItem>(form, m).Enabled));
                    Assert.Equal("", mark.GetError(ports));

                    Ui.Get<ToolStripMenuItem>(form, "programmBeendenToolStripMenuItem").PerformClick();
                    Assert.True(form.IsDisposed);

                    // This form is never shown, yet it must already hold the port and an enabled
                    // terminal menu, so the assert fails unless exiting persisted the choice.
                    MainForm again = new MainForm(false);
                    Assert.Equal(device.Port, Ui.Get<ComboBox>(again, "cbComPorts").SelectedItem);
                    Assert.True(Ui.Get<ToolStripMenuItem>(again, "menuPRGTerminal").Enabled);
                });
            }
        }

        [Fact]
        public void InfoIconOpensTheInfoDialog()
        {
            Ui.Run(() =>
            {
                MainForm form = new MainForm(false);
                form.Show();
                Ui.Get<ToolStripMenuItem>(form, "infoToolStripMenuItem").PerformClick();
                form.Close();
            });
            Assert.Equal(new[] { "Info" }, Ui.Dialogs);
        }
    }
}
