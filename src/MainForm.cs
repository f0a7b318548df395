/*
 * Shows a small main window where the user picks one of the serial ports the system reports, then
 * opens one of several tool dialogs on it. The chosen port is restored from user settings at start
 * and saved back when the form closes. The port-dependent menu items stay disabled until a port is
 * selected. Each tool first probes the port with SelectedComPortIsAvailable, then receives only
 * the port name and runs as a modal dialog that is disposed afterwards.
 */
using PRS.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace PRS
{
    public class MainForm : System.Windows.Forms.Form
    {
        private IContainer components;
        private ToolStripMenuItem ansagenrecorderToolStripMenuItem;
        private ErrorProvider errorProviderComPort;
        private ToolStripMenuItem menuEmailKonfiguration;
        private ToolStripMenuItem menuPRGTerminal;
        private ComboBox cbComPorts;
        private ToolStripMenuItem menuFirmwareUpdate;
        private BackgroundWorker bWAuslesen;
        private ToolStripMenuItem einstellungenToolStripMenuItem;
        private ToolStripMenuItem infoToolStripMenuItem;
        private ToolStripMenuItem programmBeendenToolStripMenuItem;
        private MenuStrip menuStrip;
        private MyUserSettings mus;
        /// <summary>
        /// Only TerminalForm receives this flag; the other dialogs are created without it.
        /// </summary>
        bool logEnable;//Enable ErrorLog

        public MainForm(bool LogEnable)
        {
            this.InitializeComponent();
            logEnable = LogEnable;
            foreach (string portName in SerialPort.GetPortNames())
            {
                this.cbComPorts.Items.Add(portName);
            }
            // Sorting is switched on after the loop, so the items already added are reordered; the
            // saved name is matched afterwards, so the order does not affect restoring it.
            this.cbComPorts.Sorted = true;
            this.mus = new MyUserSettings();
            // A name not in the list, such as the empty default or a port no longer present,
            // leaves SelectedItem null and takes the else branch. A match also fires
            // CbComPortsSelectedIndexChanged, because that handler is already attached.
            this.cbComPorts.SelectedItem = this.mus.SelectedComPort;
            if (this.cbComPorts.SelectedItem != null)
            {
                this.menuFirmwareUpdate.Enabled = true;
                this.menuPRGTerminal.Enabled = true;
                this.menuEmailKonfiguration.Enabled = true;
                this.ansagenrecorderToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.errorProviderComPort.SetError(this.cbComPorts, "Seriellen Port auswählen!"); 
            }
        }

 
        private void InfoToolStripMenuItemClick(object sender, EventArgs e)
        {
            InfoForm inf = new InfoForm();
            inf.ShowDialog();
            inf.Dispose();
        }

        private void ProgrammBeendenToolStripMenuItemClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FirmwareUpdateToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (SelectedComPortIsAvailable())
            {
                XmodemForm xmodemForm = new XmodemForm(cbComPorts.SelectedItem.ToString());
                xmodemForm.ShowDialog();
                xmodemForm.Dispose();
            }
        }

        private void PRGTerminalToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (SelectedComPortIsAvailable())
            {
                TerminalForm terminalForm = new TerminalForm(cbComPorts.SelectedItem.ToString(), logEnable);
                terminalForm.ShowDialog();
                terminalForm.Dispose();
            }
        }

        private void EMailKonfigurationToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (SelectedComPortIsAvailable())
            {
                EMailForm eMailForm = new EMailForm(this.cbComPorts.SelectedItem.ToString());
                eMailForm.ShowDialog();
                eMailForm.Dispose();
            }
        }

        /// <summary>
        /// Only a selected port is saved; with none selected, the previously stored value remains.
        /// A Save exception is shown in a message box instead of propagating, and closing still
        /// goes ahead because e.Cancel is never set.
        /// </summary>
        private void MainFormFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.cbComPorts.SelectedItem != null)
                {
                    this.mus.SelectedComPort = cbComPorts.SelectedItem.ToString();
                    this.mus.Save();
                }
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Nothing in this form disables the tool items again once a port has been chosen.
        /// </summary>
        private void CbComPortsSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbComPorts.SelectedItem != null)
            {
                this.menuFirmwareUpdate.Enabled = true;
                this.menuPRGTerminal.Enabled = true;
                this.menuEmailKonfiguration.Enabled = true;
                this.ansagenrecorderToolStripMenuItem.Enabled = true;
                this.errorProviderComPort.Clear();
            }
        }

        /// <summary>
        /// The test is to open and immediately close a fresh SerialPort. Any exception from Open,
        /// not only a port already in use, produces the in-use message and false. A true result
        /// means only that the port could be opened at that moment.
        /// </summary>
        private bool SelectedComPortIsAvailable()
        {
            SerialPort testPort = new SerialPort();
            if (cbComPorts.SelectedItem != null)
            {
                testPort.PortName = cbComPorts.SelectedItem.ToString();
                try
                {
                    testPort.Open();
                    testPort.Close();
                    return true;
                }
                catch
                {
                    MessageBox.Show("Die ausgewählte serielle Schnittstelle wird bereits benutzt!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Es wurde keine serielle Schnittstelle ausgewählt!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        private void AnsagenrecorderToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (SelectedComPortIsAvailable())
            {
                RecorderForm recForm = new RecorderForm(cbComPorts.SelectedItem.ToString());
                recForm.ShowDialog();
                recForm.Dispose();
            }
        }

        /// <summary>
        /// Disposing the designer container also disposes the ErrorProvider created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu and the port combo box; the four port-dependent tool items start
        /// disabled here, and the constructor or the selection handler enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new MenuStrip();
            this.infoToolStripMenuItem = new ToolStripMenuItem();
            this.einstellungenToolStripMenuItem = new ToolStripMenuItem();
            this.menuFirmwareUpdate = new ToolStripMenuItem();
            this.menuPRGTerminal = new ToolStripMenuItem();
            this.menuEmailKonfiguration = new ToolStripMenuItem();
            this.ansagenrecorderToolStripMenuItem = new ToolStripMenuItem();
            this.programmBeendenToolStripMenuItem = new ToolStripMenuItem();
            this.bWAuslesen = new BackgroundWorker();
            this.cbComPorts = new ComboBox();
            this.errorProviderComPort = new ErrorProvider(this.components);
            this.menuStrip.SuspendLayout();
            ((ISupportInitialize)(this.errorProviderComPort)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = SystemColors.ControlLightLight;
            this.menuStrip.ImageScalingSize = new Size(36, 36);
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
                this.infoToolStripMenuItem,
                this.einstellungenToolStripMenuItem});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(555, 44);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
            this.infoToolStripMenuItem.Image = ((Image)(resources.GetObject("infoToolStripMenuItem.Image")));
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new Size(48, 40);
            this.infoToolStripMenuItem.Click += new EventHandler(this.InfoToolStripMenuItemClick);
            // 
            // einstellungenToolStripMenuItem
            // 
            this.einstellungenToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuFirmwareUpdate,
                this.menuPRGTerminal,
                this.menuEmailKonfiguration,
                this.ansagenrecorderToolStripMenuItem,
                this.programmBeendenToolStripMenuItem});
            this.einstellungenToolStripMenuItem.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.einstellungenToolStripMenuItem.Image = ((Image)(resources.GetObject("einstellungenToolStripMenuItem.Image")));
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            this.einstellungenToolStripMenuItem.Size = new Size(164, 40);
            this.einstellungenToolStripMenuItem.Text = "Werkzeuge";
            // 
            // menuFirmwareUpdate
            // 
            this.menuFirmwareUpdate.Enabled = false;
            this.menuFirmwareUpdate.Image = ((Image)(resources.GetObject("menuFirmwareUpdate.Image")));
            this.menuFirmwareUpdate.Name = "menuFirmwareUpdate";
            this.menuFirmwareUpdate.Size = new Size(230, 22);
            this.menuFirmwareUpdate.Text = "Firmware Update";
            this.menuFirmwareUpdate.Click += new EventHandler(this.FirmwareUpdateToolStripMenuItemClick);
            // 
            // menuPRGTerminal
            // 
            this.menuPRGTerminal.Enabled = false;
            this.menuPRGTerminal.Image = ((Image)(resources.GetObject("menuPRGTerminal.Image")));
            this.menuPRGTerminal.Name = "menuPRGTerminal";
            this.menuPRGTerminal.ShortcutKeys = ((Keys)((Keys.Alt | Keys.P)));
            this.menuPRGTerminal.Size = new Size(230, 22);
            this.menuPRGTerminal.Text = "PRG Emulator";
            this.menuPRGTerminal.Click += new EventHandler(this.PRGTerminalToolStripMenuItemClick);
            // 
            // menuEmailKonfiguration
            // 
            this.menuEmailKonfiguration.Enabled = false;
            this.menuEmailKonfiguration.Image = ((Image)(resources.GetObject("menuEmailKonfiguration.Image")));
            this.menuEmailKonfiguration.Name = "menuEmailKonfiguration";
            this.menuEmailKonfiguration.Size = new Size(230, 22);
            this.menuEmailKonfiguration.Text = "E-Mail Konfiguration für GSM";
            this.menuEmailKonfiguration.Click += new EventHandler(this.EMailKonfigurationToolStripMenuItemClick);
            // 
            // ansagenrecorderToolStripMenuItem
            // 
            this.ansagenrecorderToolStripMenuItem.Enabled = false;
            this.ansagenrecorderToolStripMenuItem.Image = ((Image)(resources.GetObject("ansagenrecorderToolStripMenuItem.Image")));
            this.ansagenrecorderToolStripMenuItem.Name = "ansagenrecorderToolStripMenuItem";
            this.ansagenrecorderToolStripMenuItem.Size = new Size(230, 22);
            this.ansagenrecorderToolStripMenuItem.Text = "Ansagenrecorder für NRT";
            this.ansagenrecorderToolStripMenuItem.Click += new EventHandler(this.AnsagenrecorderToolStripMenuItemClick);
            // 
            // programmBeendenToolStripMenuItem
            // 
            this.programmBeendenToolStripMenuItem.Name = "programmBeendenToolStripMenuItem";
            this.programmBeendenToolStripMenuItem.Size = new Size(230, 22);
            this.programmBeendenToolStripMenuItem.Text = "Programm beenden";
            this.programmBeendenToolStripMenuItem.Click += new EventHandler(this.ProgrammBeendenToolStripMenuItemClick);
            // 
            // cbComPorts
            // 
            this.cbComPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbComPorts.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.cbComPorts.FormattingEnabled = true;
            this.cbComPorts.Location = new Point(320, 6);
            this.cbComPorts.Name = "cbComPorts";
            this.cbComPorts.Size = new Size(119, 32);
            this.cbComPorts.TabIndex = 9;
            this.cbComPorts.SelectedIndexChanged += new EventHandler(this.CbComPortsSelectedIndexChanged);
            // 
            // errorProviderComPort
            // 
            this.errorProviderComPort.ContainerControl = this;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ActiveBorder;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(555, 43);
            this.Controls.Add(this.cbComPorts);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.ForeColor = SystemColors.ControlText;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Programmier-Software PRS";
            this.FormClosing += new FormClosingEventHandler(this.MainFormFormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((ISupportInitialize)(this.errorProviderComPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
