/*
 * Sends a chosen file over a SerialPort to the device, with the transfer running on a
 * BackgroundWorker. BtnUpdateClick checks the file, opens the port and disables both buttons
 * before starting the worker with the whole file in memory. The worker waits for the device's
 * first NAK, sends each block until it is ACKed, then sends EOT, reporting percent progress.
 * RunWorkerCompleted closes the port, enables the buttons again and shows either the byte count or
 * the message of the exception that ended the transfer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace PRS
{
    /// <summary>
    /// Sends a firmware file to the device in classic XMODEM: 128-byte blocks with an 8-bit sum.
    /// </summary>
    public class XmodemForm : System.Windows.Forms.Form
    {
        const int SOH = 1;
        const int EOT = 4;
        const int ACK = 6;
        const int NAK = 21;
        const int CAN = 24;
        const int BLOCK_SIZE = 128;
        /// <summary>
        /// Counts sends, not resends: a block is written at most 10 times in all before the
        /// transfer fails.
        /// </summary>
        const int MAX_RETRIES = 10;

        private IContainer components;
        private TextBox tbDatei;
        private Button btnDateiWaehlen;
        private Button btnUpdate;
        private ProgressBar progressBar;
        private Label lblStatus;
        private BackgroundWorker backgroundWorker;
        private SerialPort serialPort;

        public XmodemForm(string portName)
        {
            this.InitializeComponent();
            this.serialPort.PortName = portName;
        }

        private void BtnDateiWaehlenClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Alle Dateien (*.*)|*.*";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.tbDatei.Text = openFileDialog.FileName;
            }
        }

        private void BtnUpdateClick(object sender, EventArgs e)
        {
            if (this.tbDatei.Text.Length == 0)
            {
                MessageBox.Show("Es wurde keine Firmware-Datei ausgewählt!", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!File.Exists(this.tbDatei.Text))
            {
                MessageBox.Show("Die Datei \"" + this.tbDatei.Text + "\" wurde nicht gefunden!", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Any exception from Open, such as a port in use, ends here with a message, and
                // the worker is not started.
                this.serialPort.Open();
            }
            catch
            {
                MessageBox.Show("Die serielle Schnittstelle " + this.serialPort.PortName + " konnte nicht geöffnet werden.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.btnUpdate.Enabled = false;
            this.btnDateiWaehlen.Enabled = false;
            this.lblStatus.Text = "Warte auf das Gerät...";
            // The file is read whole here, on the UI thread, and handed to the worker as its
            // argument.
            this.backgroundWorker.RunWorkerAsync(File.ReadAllBytes(this.tbDatei.Text));
        }

        /// <summary>
        /// Any failure is thrown as an IOException with the message for the user.
        /// </summary>
        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            byte[] data = (byte[])e.Argument;
            // Bytes received since the port opened are dropped, so the NAK awaited next is a fresh
            // reply and not a stale byte.
            this.serialPort.DiscardInBuffer();
            // The receiver starts the transfer by sending NAK; it has 10 s to do so, and any other
            // first byte also fails.
            if (this.ReadReply(10000) != NAK)
            {
                throw new IOException("Das Gerät antwortet nicht!");
            }
            // Rounds up: a 300-byte file gives (300 + 127) / 128 = 3 blocks, the last holding 44
            // data bytes and 84 padding bytes. An empty file gives 0 blocks, so only EOT is sent
            // and no progress is reported.
            int blocks = (data.Length + BLOCK_SIZE - 1) / BLOCK_SIZE;
            // SOH, block number, its complement, 128 data bytes and the sum make 132 bytes, one
            // array reused for every block.
            byte[] block = new byte[BLOCK_SIZE + 4];
            for (int n = 0; n < blocks; n++)
            {
                block[0] = SOH;
                // Block numbers start at 1 and wrap through the byte cast: index 255 is sent as 0,
                // index 256 as 1.
                block[1] = (byte)(n + 1);
                block[2] = (byte)(255 - block[1]);
                byte sum = 0;
                for (int i = 0; i < BLOCK_SIZE; i++)
                {
                    int position = n * BLOCK_SIZE + i;
                    // The last block is padded with SUB (0x1A).
                    block[3 + i] = position < data.Length ? data[position] : (byte)0x1A;
                    // Byte addition wraps, so the sum is taken mod 256 over the 128 data bytes,
                    // padding included and header excluded.
                    sum += block[3 + i];
                }
                block[BLOCK_SIZE + 3] = sum;
                this.SendUntilACK(block);
                // Integer percent of blocks done: 3 blocks report 33, 66 and 100.
                this.backgroundWorker.ReportProgress((n + 1) * 100 / blocks);
            }
            // EOT goes through the same retry loop, so a missing ACK for it also fails the update.
            this.SendUntilACK(new byte[] { EOT });
            e.Result = data.Length;
        }

        /// <summary>
        /// Sends the bytes again on NAK or no answer, at most MAX_RETRIES times; CAN stops the
        /// transfer.
        /// </summary>
        private void SendUntilACK(byte[] bytes)
        {
            for (int retries = 0; retries < MAX_RETRIES; retries++)
            {
                this.serialPort.Write(bytes, 0, bytes.Length);
                // Each attempt waits 2 s; a timeout or any byte other than ACK or CAN counts as a
                // failed attempt.
                int reply = this.ReadReply(2000);
                if (reply == ACK)
                {
                    return;
                }
                if (reply == CAN)
                {
                    throw new IOException("Das Update wurde vom Gerät abgebrochen!");
                }
            }
            throw new IOException("Zu viele Wiederholungen, das Update wurde abgebrochen!");
        }

        /// <summary>
        /// Returns the next byte from the device, or -1 when none comes within the timeout.
        /// </summary>
        private int ReadReply(int readTimeout)
        {
            // Set on every call, because the first wait is 10 s and later ones are 2 s.
            this.serialPort.ReadTimeout = readTimeout;
            try
            {
                return this.serialPort.ReadByte();
            }
            catch (TimeoutException)
            {
                return -1;
            }
        }

        private void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
            this.lblStatus.Text = e.ProgressPercentage + " %";
        }

        private void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The port is closed on success and failure alike, so a later update can open it
            // again.
            this.serialPort.Close();
            this.btnUpdate.Enabled = true;
            this.btnDateiWaehlen.Enabled = true;
            if (e.Error != null)
            {
                this.lblStatus.Text = "Fehler";
                MessageBox.Show(e.Error.Message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                this.lblStatus.Text = "OK";
                MessageBox.Show("Es wurden " + e.Result + " Bytes erfolgreich übertragen!", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the SerialPort, created with it as container, so disposing it also
            // disposes the port.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tbDatei = new TextBox();
            this.btnDateiWaehlen = new Button();
            this.btnUpdate = new Button();
            this.progressBar = new ProgressBar();
            this.lblStatus = new Label();
            this.backgroundWorker = new BackgroundWorker();
            this.serialPort = new SerialPort(this.components);
            this.SuspendLayout();
            // 
            // tbDatei
            // 
            this.tbDatei.Location = new Point(12, 14);
            this.tbDatei.Name = "tbDatei";
            this.tbDatei.Size = new Size(330, 20);
            this.tbDatei.TabIndex = 0;
            // 
            // btnDateiWaehlen
            // 
            this.btnDateiWaehlen.Location = new Point(348, 12);
            this.btnDateiWaehlen.Name = "btnDateiWaehlen";
            this.btnDateiWaehlen.Size = new Size(110, 23);
            this.btnDateiWaehlen.TabIndex = 1;
            this.btnDateiWaehlen.Text = "Datei wählen...";
            this.btnDateiWaehlen.Click += new EventHandler(this.BtnDateiWaehlenClick);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new Point(348, 41);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(110, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update starten";
            this.btnUpdate.Click += new EventHandler(this.BtnUpdateClick);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 41);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(330, 23);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(12, 72);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(446, 20);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.BackgroundWorkerDoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.BackgroundWorkerProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorkerRunWorkerCompleted);
            // 
            // XmodemForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(470, 100);
            this.Controls.Add(this.tbDatei);
            this.Controls.Add(this.btnDateiWaehlen);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XmodemForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Firmware Update";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
