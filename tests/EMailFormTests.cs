using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace PRS.Tests
{
    public class EMailFormTests
    {
        /// <summary>
        /// Order matters: index i pairs each field with the value "wert" + i written and with
        /// expected[i] read back.
        /// </summary>
        static readonly string[] Fields = { "tbEMailAdresse", "tbEMailBetreff", "tbEMailAbsender", "tbSMTPServer", "tbSMTPBenutzer", "tbSMTPPasswort", "tbAPNHostname", "tbAPNBenutzername", "tbAPNPasswort" };

        [Fact]
        public void ProgrammedSettingsAreReadBackByANewForm()
        {
            using (Device device = new Device("gsm", "/dev/ttyUSB21"))
            {
                Ui.Run(() =>
                {
                    EMailForm form = new EMailForm(device.Port);
                    form.Show();
                    for (int i = 0; i < Fields.Length; i++)
                    {
                        Ui.Get<TextBox>(form, Fields[i]).Text = "wert" + i;
                    }
                    Ui.Get<ComboBox>(form, "cbProvider").SelectedItem = "T-Mobile Austria";
                    Ui.Get<Button>(form, "btnProgrammieren").PerformClick();
                    form.Close();

                    EMailForm again = new EMailForm(device.Port);
                    again.Show();
                    Ui.Get<Button>(again, "btnAuslesen").PerformClick();
                    // The last three fields, the APN ones, are expected not as written but as
                    // gprsinternet, GPRS and an empty string.
                    string[] expected = { "wert0", "wert1", "wert2", "wert3", "wert4", "wert5", "gprsinternet", "GPRS", "" };
                    for (int i = 0; i < Fields.Length; i++)
                    {
                        Assert.Equal(expected[i], Ui.Get<TextBox>(again, Fields[i]).Text);
                    }
                    Assert.Equal("T-Mobile Austria", Ui.Get<ComboBox>(again, "cbProvider").SelectedItem);
                    again.Close();
                });
            }
            // Checked after the device is disposed: since Run cleared Dialogs, neither form may
            // have opened any dialog.
            Assert.Empty(Ui.Dialogs);
        }

        [Fact]
        public void NoGatewayIsReportedAndTheFieldsStay()
        {
            using (Device device = new Device("prg", "/dev/ttyUSB22"))
            {
                Ui.Run(() =>
                {
                    EMailForm form = new EMailForm(device.Port);
                    form.Show();
                    Ui.Get<TextBox>(form, "tbEMailAdresse").Text = "technik@example.de";
                    Ui.Get<Button>(form, "btnAuslesen").PerformClick();
                    Assert.Equal("technik@example.de", Ui.Get<TextBox>(form, "tbEMailAdresse").Text);
                    Assert.Equal("Benutzerdefiniert", Ui.Get<ComboBox>(form, "cbProvider").SelectedItem);
                    form.Close();
                });
            }
            // The only expected dialog is the no-gateway message box, recorded by its text through
            // Ui's closer.
            Assert.Equal(new[] { "Es wurde kein GSM-Gateway erkannt!" }, Ui.Dialogs);
        }

        /// <summary>
        /// A serializable type outside the program's own set, used to show that the binder refuses
        /// it.
        /// </summary>
        [Serializable]
        public class Foreign
        {
        }

        [Fact]
        public void TgeFilesAreReadBackOnlyWithTheProgramsOwnTypes()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder is private and nested in EMailForm, so it is found by reflection and
            // built with its parameterless constructor.
            formatter.Binder = (SerializationBinder)Activator.CreateInstance(typeof(EMailForm).GetNestedType("KonfigurationBinder", BindingFlags.NonPublic));
            MemoryStream file = new MemoryStream();
            // A plain BinaryFormatter writes the data, so only the reading side goes through the
            // binder.
            new BinaryFormatter().Serialize(file, new Konfiguration { EMailAdresse = "technik@example.de", APNProvider = "QuaroRio" });
            file.Position = 0;
            Konfiguration read = (Konfiguration)formatter.Deserialize(file);
            Assert.Equal("technik@example.de", read.EMailAdresse);
            Assert.Equal("QuaroRio", read.APNProvider);

            MemoryStream foreign = new MemoryStream();
            new BinaryFormatter().Serialize(foreign, new Foreign());
            foreign.Position = 0;
            // With the binder set, reading Foreign fails with SerializationException instead of
            // creating the object.
            Assert.Throws<SerializationException>(() => formatter.Deserialize(foreign));
        }
    }
}
