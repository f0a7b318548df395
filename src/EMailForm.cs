/*
 * Reads and writes a device's e-mail, SMTP and APN settings over a serial port, and saves or loads
 * them as a binary file. Each button handler copies between the text boxes and the shared
 * `konfiguration` object, and only that object is sent to the device, written to disk or filled
 * from either. Device talks go `Open`, then `Auslesen` (query) or `Programmieren` (set), then
 * `port.Close`. `Write` and `ReadTo` pace each exchange. `ReadError` carries the result of the
 * latest read from `ReadTo` back to the callers, which stop at the first failure.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

#endregion

namespace PRS
{
	public partial class EMailForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created once per form with the port name from the caller; opened and closed again around
		/// each read or program run.
		/// </summary>
		SerialPort port;
		/// <summary>
		/// Set by `ReadTo` on a failed read and cleared by every `Write`, so a check after a
		/// `ReadTo` sees only that read.
		/// </summary>
		bool ReadError;
		/// <summary>
		/// Set only when `DeviceSupported` succeeds inside `Auslesen`; `BtnAuslesenClick` clears it
		/// first so a failed run leaves the screen alone.
		/// </summary>
		bool DeviceFound;
		Konfiguration konfiguration;
		/// <summary>
		/// Keeps the last exception thrown by `port.Open` during the retries in `Open`.
		/// </summary>
		Exception exception;

		/// <summary>
		/// Limits what `BtnOeffnenClick` may deserialize to types from the assembly that defines
		/// `Konfiguration`.
		/// </summary>
		sealed class KonfigurationBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Assembly own = typeof(Konfiguration).Assembly;
				// Compares only the simple assembly name, so a file written by another build of
				// the same assembly still binds; a null or foreign assembly name falls through to
				// the throw.
				if(assemblyName != null && new AssemblyName(assemblyName).Name == own.GetName().Name)
				{
					Type type = own.GetType(typeName);
					if(type != null)
						return type;
				}
				// The exception ends `Deserialize`, and `BtnOeffnenClick` catches it and reports
				// the file as unreadable.
				throw new SerializationException("Unerlaubter Typ: " + typeName);
			}
		}

		public EMailForm(string PortName)
		{
			InitializeComponent();

			// An empty provider until the first read, load or button press puts a real name here.
			konfiguration = new  Konfiguration();
			konfiguration.APNProvider = "";

			port = new SerialPort();
			port.PortName = PortName;
			// With 1000 ms, a `ReadTo` whose terminator never arrives throws after one second, and
			// the wrapper turns that into `ReadError`.
			port.ReadTimeout = 1000;

			ReadError = false;

			// Selecting the custom entry runs `CbProviderSelectedValueChanged`, which leaves the
			// three APN boxes enabled at start.
			cbProvider.SelectedItem = "Benutzerdefiniert";
		}

		public bool Open()
		{
			// `i` runs from 1 to 9, so at most nine open attempts are made, with no pause between
			// them.
			for(int i = 1; i < 10; i++)
			{
				try{port.Open();}
				catch(Exception e){exception = e;}

				if(port.IsOpen)
					break;
			}

			if(port.IsOpen)  
			{  
				ReadError = false;

				// Old bytes are dropped so that the first reply read afterwards belongs to this
				// session.
				port.DiscardInBuffer();
				port.DiscardOutBuffer();                   

				// Sends an escape character, waits 200 ms and drains whatever came back, so the
				// device's answer to it does not reach the next read.
				port.Write(((char)27).ToString());
				Thread.Sleep(200);
				ReadExisting();

				return true;
			}

			MessageBox.Show("Die serielle Schnittstelle " + port.PortName + " konnte nicht geöffnet werden.", "E-Mail Konfigurator", MessageBoxButtons.OK, MessageBoxIcon.Error);

			return false;
		}

		/// <summary>
		/// Returns the text before `Value`, with the terminator consumed; on a timeout or any other
		/// failure it shows an error, sets `ReadError` and returns "".
		/// </summary>
		string ReadTo(string Value)
		{
			try
			{
				return port.ReadTo(Value);
			}
			
			catch
			{
				MessageBox.Show("Schreib-/Lesefehler!!", "E-Mail Konfigurator", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ReadError = true;
				return "";
			}
		}

		/// <summary>
		/// Mono's SerialPort.ReadExisting waits ReadTimeout and throws when nothing is waiting;
		/// this one returns "" then, as .NET's does.
		/// </summary>
		string ReadExisting()
		{
			return port.BytesToRead > 0 ? port.ReadExisting() : "";
		}

		void Write(string String)
		{
			// The 500 ms pause plus the drain drop any late bytes, so the next `ReadTo` reads only
			// the answer to this command.
			Thread.Sleep(500);
			ReadExisting();
			port.Write(String);
			ReadError = false;
		}

		/// <summary>
		/// Polls up to ten times, each an escape character plus 200 ms, so about two seconds in the
		/// worst case; a reply containing "GSM" at any try counts as success.
		/// </summary>
		public bool DeviceSupported()
		{
			string Buffer;
			
			for(int n = 0; n < 10; n++)
			{
				port.Write(((char)27).ToString());
				Thread.Sleep(200);
				Buffer = ReadExisting();
				if(Buffer.Contains("GSM"))
					return true;
			}
			
			MessageBox.Show("Es wurde kein GSM-Gateway erkannt!", "E-Mail Konfigurator", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		/// <summary>
		/// Queries ten settings one by one, each as "name?\r" with the reply read up to "\r\n", and
		/// stops at the first failed read with the fields read so far already stored.
		/// </summary>
		public void Auslesen()
		{
			if(DeviceSupported())
			{
				DeviceFound = true;
				// Drains the replies to the detection escapes so they are not taken as the first
				// answer.
				ReadExisting();
				progressBar.Value = 0;

				#region EMail
				Write("email?\r");
				konfiguration.EMailAdresse = ReadTo("\r\n");
				if(ReadError)
					return;
				// The bar rises by 10 for each setting, so 60 means six settings have been read.
				progressBar.Value = 10;

				Write("smsubj?\r");
				konfiguration.EMailBetreff = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 20;

				Write("smtps?\r");
				konfiguration.SMTPServer = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 30;

				Write("smtpb?\r");
				konfiguration.SMTPBenutzer = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 40;

				Write("smtpa?\r");
				konfiguration.EMailAbsender = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 50;

				Write("smtpp?\r");
				konfiguration.SMTPPasswort = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 60;

				Write("apnn?\r");
				konfiguration.APNHostname = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 70;

				Write("apnu?\r");
				konfiguration.APNBenutzer = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 80;

				Write("apnp?\r");
				konfiguration.APNPasswort = ReadTo("\r\n");
				if(ReadError)
					return;
				progressBar.Value = 90;

				Write("apn?\r");
				konfiguration.APNProvider = ReadTo("\r\n");
				// Turns the device's short provider names into the combo box texts; any other
				// reply is kept unchanged, for example "vodafone.de" becomes "Vodafone
				// Deutschland".
				switch(konfiguration.APNProvider)
				{
					case "T-Mobile A":
						konfiguration.APNProvider = "T-Mobile Austria";
                        break;

					case "T-Mobile D":
                        konfiguration.APNProvider = "T-Mobile Deutschland";
                        break;

					case "vodafone.de":
                        konfiguration.APNProvider = "Vodafone Deutschland";
                        break;

					case "Benutzerdef.":
                        konfiguration.APNProvider = "Benutzerdefiniert";
                        break;

					case "QuaroRio":
                        konfiguration.APNProvider = "QuaroRio";
                        break;
				}

				progressBar.Value = 100;
				#endregion
			}
		}

		/// <summary>
		/// Sends each setting in two writes, first "name=\r" then the value and "\r", and waits for
		/// "OK\r\n" before the next one; the first failed wait ends the run.
		/// </summary>
		public void Programmieren()
		{
			progressBar.Value = 0;

			#region EMail
			Write("email=\r");
			Write(konfiguration.EMailAdresse + "\r");
			ReadTo("OK\r\n");
			// `ReadError` here reflects only the `ReadTo` above, since the value `Write` cleared
			// it.
			if(ReadError)
				return;
			progressBar.Value = 10;

			Write("smsubj=\r");
			Write(konfiguration.EMailBetreff + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 20;

			Write("smtps=\r");
			Write(konfiguration.SMTPServer + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 30;

			Write("smtpb=\r");
			Write(konfiguration.SMTPBenutzer + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 40;

			Write("smtpa=\r");
			Write(konfiguration.EMailAbsender + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 50;

			Write("smtpp=\r");
			Write(konfiguration.SMTPPasswort + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 60;

			Write("apnn=\r");
			Write(konfiguration.APNHostname + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 70;

			Write("apnu=\r");
			Write(konfiguration.APNBenutzer + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 80;

			Write("apnp=\r");
			Write(konfiguration.APNPasswort + "\r");
			ReadTo("OK\r\n");
			if(ReadError)
				return;
			progressBar.Value = 90;

			Write("apn=\r");
			// Encodes the provider as a digit whose order differs from the combo list, for example
			// "Benutzerdefiniert" is sent as "3" and "T-Mobile Deutschland" as "0"; a provider not
			// listed sends only "apn=\r".
			switch(konfiguration.APNProvider)
			{
				case "T-Mobile Deutschland":
                    Write("0\r");
                    break;

				case "T-Mobile Austria":
                    Write("1\r");
                    break;

				case "Vodafone Deutschland":
                    Write("2\r");
                    break;

				case "Benutzerdefiniert":
                    Write("3\r");
                    break;

				case "QuaroRio":
                    Write("4\r");
					break;
			}
			ReadTo("OK\r\n");

			progressBar.Value = 100;
			#endregion
		}

		/// <summary>
		/// `Open` already shows its own error, so a closed port just skips the read; the port is
		/// closed whether or not it opened.
		/// </summary>
		void BtnAuslesenClick(object sender, EventArgs e)
		{
			DeviceFound = false;
			if(Open())
			{
				progressBar.Visible = true;
				Auslesen();
				progressBar.Visible = false;
			}

			port.Close();

			// Nothing was read when the port did not open or no gateway answered: the fields keep
			// what is on screen.
			if(!DeviceFound)
				return;

			// After a failed read the boxes are emptied and the provider reset, so no mix of old
			// and new values is shown.
			if(!ReadError)
			{
				tbEMailAdresse.Text = konfiguration.EMailAdresse;
				tbEMailBetreff.Text = konfiguration.EMailBetreff;
				tbEMailAbsender.Text = konfiguration.EMailAbsender;
				tbSMTPServer.Text = konfiguration.SMTPServer;
				tbSMTPBenutzer.Text = konfiguration.SMTPBenutzer;
				tbSMTPPasswort.Text = konfiguration.SMTPPasswort;
				tbAPNHostname.Text = konfiguration.APNHostname;
				tbAPNBenutzername.Text = konfiguration.APNBenutzer;
				tbAPNPasswort.Text = konfiguration.APNPasswort;
				// Mono's ComboBox clears the selection for an item not in the list (such as a
				// provider reply that Auslesen keeps unchanged); .NET's keeps it.
				if(cbProvider.Items.Contains(konfiguration.APNProvider))
					cbProvider.SelectedItem = konfiguration.APNProvider;
			}
			else
			{
				tbEMailAdresse.Text = "";
				tbEMailBetreff.Text = "";
				tbEMailAbsender.Text = "";
				tbSMTPBenutzer.Text = "";
				tbSMTPPasswort.Text = "";
				tbSMTPServer.Text = "";
				tbAPNHostname.Text = "";
				tbAPNBenutzername.Text = "";
				tbAPNPasswort.Text = "";
				cbProvider.SelectedItem = "Benutzerdefiniert";
			}
		}

		/// <summary>
		/// Copies the screen into `konfiguration` before opening the port, so `Programmieren` sends
		/// exactly what is shown.
		/// </summary>
		void BtnProgrammierenClick(object sender, EventArgs e)
		{
			konfiguration.EMailAdresse = tbEMailAdresse.Text;
			konfiguration.EMailBetreff = tbEMailBetreff.Text;
			konfiguration.EMailAbsender = tbEMailAbsender.Text;
			konfiguration.SMTPServer = tbSMTPServer.Text;
		    konfiguration.SMTPBenutzer = tbSMTPBenutzer.Text;
				konfiguration.SMTPPasswort = tbSMTPPasswort.Text;
				konfiguration.APNHostname = tbAPNHostname.Text;
				konfiguration.APNBenutzer = tbAPNBenutzername.Text;
				konfiguration.APNPasswort = tbAPNPasswort.Text;
				// The provider name chosen here drives the digit picked in `Programmieren`.
				konfiguration.APNProvider = cbProvider.SelectedItem.ToString();

            if (Open())
            {
                progressBar.Visible = true;
                Programmieren();
                progressBar.Visible = false;
            }

            port.Close();
        }

        /// <summary>
        /// Takes the same snapshot of the screen as `BtnProgrammierenClick`, then writes it with
        /// `BinaryFormatter` to the chosen .tge file.
        /// </summary>
        void BtnSpeichernClick(object sender, EventArgs e)
        {
            konfiguration.EMailAdresse = tbEMailAdresse.Text;
            konfiguration.EMailBetreff = tbEMailBetreff.Text;
            konfiguration.EMailAbsender = tbEMailAbsender.Text;
            konfiguration.SMTPServer = tbSMTPServer.Text;
            konfiguration.SMTPBenutzer = tbSMTPBenutzer.Text;
            konfiguration.SMTPPasswort = tbSMTPPasswort.Text;
            konfiguration.APNHostname = tbAPNHostname.Text;
            konfiguration.APNBenutzer = tbAPNBenutzername.Text;
            konfiguration.APNPasswort = tbAPNPasswort.Text;
            konfiguration.APNProvider = cbProvider.SelectedItem.ToString();

            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.DefaultExt = "tge";
            SaveFileDialog.AddExtension = true;
            SaveFileDialog.Filter = "Parameterdatei (*.tge)|*.tge";
            SaveFileDialog.RestoreDirectory = true;
            SaveFileDialog.Title = "E-Mail Einstellungen speichern ...";
            if (SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // `File.Create` replaces an existing file of that name.
                using (Stream stream = File.Create(SaveFileDialog.FileName))
                {
                    BinaryFormatter Serializer = new BinaryFormatter();
                    Serializer.Serialize(stream, konfiguration);
                }
            }
        }

        /// <summary>
        /// Loads a .tge file into `konfiguration` and onto the screen; any failure while reading,
        /// binding or casting ends in one error message.
        /// </summary>
        void BtnOeffnenClick(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.DefaultExt = "tge";
            OpenFileDialog.AddExtension = true;
            OpenFileDialog.Filter = "Parameterdatei (*.tge)|*.tge|All files (*.*)|*.*";
            OpenFileDialog.Multiselect = false;
            OpenFileDialog.RestoreDirectory = true;
            OpenFileDialog.Title = "E-Mail Einstellungen öffnen ...";
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (Stream stream = File.OpenRead(OpenFileDialog.FileName))
                    {
                        BinaryFormatter Serializer = new BinaryFormatter();
                        // Without this binder the formatter would bind any type named in the file;
                        // with it, only types from the `Konfiguration` assembly are built.
                        Serializer.Binder = new KonfigurationBinder();
                        konfiguration = (Konfiguration)Serializer.Deserialize(stream);
                    }
                    tbEMailAdresse.Text = konfiguration.EMailAdresse;
                    tbEMailBetreff.Text = konfiguration.EMailBetreff;
                    tbEMailAbsender.Text = konfiguration.EMailAbsender;
                    tbSMTPServer.Text = konfiguration.SMTPServer;
                    tbSMTPBenutzer.Text = konfiguration.SMTPBenutzer;
                    tbSMTPPasswort.Text = konfiguration.SMTPPasswort;
                    tbAPNHostname.Text = konfiguration.APNHostname;
                    tbAPNBenutzername.Text = konfiguration.APNBenutzer;
                    tbAPNPasswort.Text = konfiguration.APNPasswort;
                    // Selecting a preset provider runs `CbProviderSelectedValueChanged`, which
                    // overwrites the three APN boxes just filled with that preset's fixed values.
                    cbProvider.SelectedItem = konfiguration.APNProvider;
                }

                catch
                {
                    // Only the file name, not the full path, appears in the message.
                    FileInfo File = new FileInfo(OpenFileDialog.FileName);
                    MessageBox.Show("Die Datei \"" + File.Name + "\" konnte nicht geöffnet werden.", "E-Mail Konfigurator", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Each double-click on label7 toggles masking of the APN password.
        /// </summary>
        void Label7DoubleClick(object sender, EventArgs e)
        {
            if (tbAPNPasswort.UseSystemPasswordChar)
                tbAPNPasswort.UseSystemPasswordChar = false;

            else
                tbAPNPasswort.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// Each double-click on label4 toggles masking of the SMTP password.
        /// </summary>
        void Label4DoubleClick(object sender, EventArgs e)
        {
            if (tbSMTPPasswort.UseSystemPasswordChar)
                tbSMTPPasswort.UseSystemPasswordChar = false;

            else
                tbSMTPPasswort.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// A preset fills the three APN boxes with fixed values and disables them; the custom entry
        /// only re-enables them and keeps their current text, so values left by a preset stay until
        /// edited.
        /// </summary>
        void CbProviderSelectedValueChanged(object sender, EventArgs e)
        {
            switch (cbProvider.SelectedItem.ToString())
            {
                case "T-Mobile Deutschland":
                    tbAPNHostname.Text = "internet.t-mobile";
                    tbAPNHostname.Enabled = false;
                    tbAPNBenutzername.Text = "tm";
                    tbAPNBenutzername.Enabled = false;
                    tbAPNPasswort.Text = "tm";
                    tbAPNPasswort.Enabled = false;
                    break;

                case "T-Mobile Austria":
                    tbAPNHostname.Text = "gprsinternet";
                    tbAPNHostname.Enabled = false;
                    tbAPNBenutzername.Text = "GPRS";
                    tbAPNBenutzername.Enabled = false;
                    tbAPNPasswort.Text = "";
                    tbAPNPasswort.Enabled = false;
                    break;

                case "Vodafone Deutschland":
                    tbAPNHostname.Text = "web.vodafone.de";
                    tbAPNHostname.Enabled = false;
                    tbAPNBenutzername.Text = "";
                    tbAPNBenutzername.Enabled = false;
                    tbAPNPasswort.Text = "";
                    tbAPNPasswort.Enabled = false;
                    break;

                case "QuaroRio":
                    tbAPNHostname.Text = "quarorio.ic.t-mobile";
                    tbAPNHostname.Enabled = false;
                    tbAPNBenutzername.Text = "m2m";
                    tbAPNBenutzername.Enabled = false;
                    tbAPNPasswort.Text = "sim";
                    tbAPNPasswort.Enabled = false;
                    break;

                case "Benutzerdefiniert":
                    tbAPNHostname.Enabled = true;
                    tbAPNBenutzername.Enabled = true;
                    tbAPNPasswort.Enabled = true;
                    break;
            }
        }
	}
}
