/*
 * Lets the user work the device's panel from a form. On load it opens a Port on the given port
 * name, sends STX and shows the device's first reply. Each of the four keys sends its code through
 * that Port and then shows the reply read up to DC1. If Open fails, the form closes itself. On
 * closing, ETX is sent and the Port closed, but only when a Port was kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PRS
{
    /// <summary>
    /// Emulates the device's operating panel: its display and the keys ESC, -, + and ENTER.
    /// </summary>
    public class TerminalForm : System.Windows.Forms.Form
    {
        private TextBox tbDisplay;
        private Button btnESC;
        private Button btnMinus;
        private Button btnPlus;
        private Button btnENTER;
        private Port port;
        private string portName;
        private bool logEnable;

        public TerminalForm(string portName, bool logEnable)
        {
            this.InitializeComponent();
            this.portName = portName;
            this.logEnable = logEnable;
        }

        private void TerminalFormLoad(object sender, EventArgs e)
        {
            // The Port goes into the field only after Open succeeds, so the closing handler, which
            // checks for null, sends no ETX on a port that never opened.
            Port port = new Port(this.portName, this.logEnable);
            if (!port.Open())
            {
                port.Close();
                this.Close();
                return;
            }
            this.port = port;
            this.port.STX();
            this.ShowDisplay();
        }

        /// <summary>
        /// Shows the device's answer to the key just sent. On a timeout the display says so and
        /// ReadError is reset for the next key.
        /// </summary>
        private void ShowDisplay()
        {
            string display = this.port.ReadToDC1();
            if (this.port.ReadError)
            {
                display = "Das Gerät antwortet nicht!";
                this.port.ReadError = false;
            }
            this.tbDisplay.Text = display;
        }

        private void BtnESCClick(object sender, EventArgs e)
        {
            this.port.ESC();
            this.ShowDisplay();
        }

        private void BtnMinusClick(object sender, EventArgs e)
        {
            this.port.MINUS();
            this.ShowDisplay();
        }

        private void BtnPlusClick(object sender, EventArgs e)
        {
            this.port.PLUS();
            this.ShowDisplay();
        }

        private void BtnENTERClick(object sender, EventArgs e)
        {
            this.port.ENTER();
            this.ShowDisplay();
        }

        private void TerminalFormFormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.port != null)
            {
                // ETX is sent before the port closes, as the counterpart of the STX sent on load.
                this.port.ETX();
                this.port.Close();
            }
        }

        private void InitializeComponent()
        {
            this.tbDisplay = new TextBox();
            this.btnESC = new Button();
            this.btnMinus = new Button();
            this.btnPlus = new Button();
            this.btnENTER = new Button();
            this.SuspendLayout();
            // 
            // tbDisplay
            // 
            this.tbDisplay.BackColor = SystemColors.Window;
            this.tbDisplay.Font = new Font(FontFamily.GenericMonospace, 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.tbDisplay.Location = new Point(12, 12);
            this.tbDisplay.Multiline = true;
            this.tbDisplay.Name = "tbDisplay";
            this.tbDisplay.ReadOnly = true;
            this.tbDisplay.Size = new Size(318, 60);
            this.tbDisplay.TabStop = false;
            // 
            // btnESC
            // 
            this.btnESC.Location = new Point(12, 84);
            this.btnESC.Name = "btnESC";
            this.btnESC.Size = new Size(75, 30);
            this.btnESC.TabIndex = 0;
            this.btnESC.Text = "ESC";
            this.btnESC.Click += new EventHandler(this.BtnESCClick);
            // 
            // btnMinus
            // 
            this.btnMinus.Location = new Point(93, 84);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new Size(75, 30);
            this.btnMinus.TabIndex = 1;
            this.btnMinus.Text = "-";
            this.btnMinus.Click += new EventHandler(this.BtnMinusClick);
            // 
            // btnPlus
            // 
            this.btnPlus.Location = new Point(174, 84);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new Size(75, 30);
            this.btnPlus.TabIndex = 2;
            this.btnPlus.Text = "+";
            this.btnPlus.Click += new EventHandler(this.BtnPlusClick);
            // 
            // btnENTER
            // 
            this.btnENTER.Location = new Point(255, 84);
            this.btnENTER.Name = "btnENTER";
            this.btnENTER.Size = new Size(75, 30);
            this.btnENTER.TabIndex = 3;
            this.btnENTER.Text = "ENTER";
            this.btnENTER.Click += new EventHandler(this.BtnENTERClick);
            // 
            // TerminalForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(342, 126);
            this.Controls.Add(this.tbDisplay);
            this.Controls.Add(this.btnESC);
            this.Controls.Add(this.btnMinus);
            this.Controls.Add(this.btnPlus);
            this.Controls.Add(this.btnENTER);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TerminalForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "PRG Emulator";
            this.Load += new EventHandler(this.TerminalFormLoad);
            this.FormClosed += new FormClosedEventHandler(this.TerminalFormFormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
