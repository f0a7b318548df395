#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace PRS
{
    public partial class EMailForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbEMailAbsender = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbEMailBetreff = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbEMailAdresse = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbSMTPPasswort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbSMTPBenutzer = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbSMTPServer = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbProvider = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbAPNPasswort = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbAPNBenutzername = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbAPNHostname = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnAuslesen = new System.Windows.Forms.Button();
            this.btnProgrammieren = new System.Windows.Forms.Button();
            this.btnOeffnen = new System.Windows.Forms.Button();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbEMailAbsender);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbEMailBetreff);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbEMailAdresse);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(472, 108);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "E-Mail";
            // 
            // tbEMailAbsender
            // 
            this.tbEMailAbsender.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbEMailAbsender.Location = new System.Drawing.Point(103, 70);
            this.tbEMailAbsender.MaxLength = 64;
            this.tbEMailAbsender.Name = "tbEMailAbsender";
            this.tbEMailAbsender.Size = new System.Drawing.Size(363, 20);
            this.tbEMailAbsender.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.Location = new System.Drawing.Point(6, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Absender:";
            // 
            // tbEMailBetreff
            // 
            this.tbEMailBetreff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbEMailBetreff.Location = new System.Drawing.Point(103, 44);
            this.tbEMailBetreff.MaxLength = 64;
            this.tbEMailBetreff.Name = "tbEMailBetreff";
            this.tbEMailBetreff.Size = new System.Drawing.Size(363, 20);
            this.tbEMailBetreff.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(6, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Betreff:";
            // 
            // tbEMailAdresse
            // 
            this.tbEMailAdresse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbEMailAdresse.Location = new System.Drawing.Point(103, 18);
            this.tbEMailAdresse.MaxLength = 64;
            this.tbEMailAdresse.Name = "tbEMailAdresse";
            this.tbEMailAdresse.Size = new System.Drawing.Size(363, 20);
            this.tbEMailAdresse.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Empfänger:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbSMTPPasswort);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.tbSMTPBenutzer);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.tbSMTPServer);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox2.Location = new System.Drawing.Point(12, 126);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(472, 108);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Postausgangsserver (SMTP)";
            // 
            // tbSMTPPasswort
            // 
            this.tbSMTPPasswort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbSMTPPasswort.Location = new System.Drawing.Point(103, 70);
            this.tbSMTPPasswort.MaxLength = 64;
            this.tbSMTPPasswort.Name = "tbSMTPPasswort";
            this.tbSMTPPasswort.Size = new System.Drawing.Size(363, 20);
            this.tbSMTPPasswort.TabIndex = 5;
            this.tbSMTPPasswort.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.Location = new System.Drawing.Point(6, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 23);
            this.label4.TabIndex = 4;
            this.label4.Text = "Passwort:";
			this.label4.DoubleClick += new System.EventHandler(this.Label4DoubleClick);
            // 
            // tbSMTPBenutzer
            // 
            this.tbSMTPBenutzer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbSMTPBenutzer.Location = new System.Drawing.Point(103, 44);
            this.tbSMTPBenutzer.MaxLength = 64;
            this.tbSMTPBenutzer.Name = "tbSMTPBenutzer";
            this.tbSMTPBenutzer.Size = new System.Drawing.Size(363, 20);
            this.tbSMTPBenutzer.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label5.Location = new System.Drawing.Point(6, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 23);
            this.label5.TabIndex = 2;
            this.label5.Text = "Benutzername:";
            // 
            // tbSMTPServer
            // 
            this.tbSMTPServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbSMTPServer.Location = new System.Drawing.Point(103, 18);
            this.tbSMTPServer.MaxLength = 64;
            this.tbSMTPServer.Name = "tbSMTPServer";
            this.tbSMTPServer.Size = new System.Drawing.Size(363, 20);
            this.tbSMTPServer.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label6.Location = new System.Drawing.Point(6, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 23);
            this.label6.TabIndex = 0;
            this.label6.Text = "Serveradresse:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbProvider);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.tbAPNPasswort);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.tbAPNBenutzername);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.tbAPNHostname);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox3.Location = new System.Drawing.Point(12, 240);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(472, 140);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "APN (Zugangspunkt)";
            // 
            // cbProvider
            // 
            this.cbProvider.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cbProvider.FormattingEnabled = true;
            this.cbProvider.Items.AddRange(new object[] {
            "Benutzerdefiniert",
            "QuaroRio",
            "T-Mobile Austria",
            "T-Mobile Deutschland",
            "Vodafone Deutschland"});
            this.cbProvider.Location = new System.Drawing.Point(103, 18);
            this.cbProvider.Name = "cbProvider";
            this.cbProvider.Size = new System.Drawing.Size(169, 21);
            this.cbProvider.TabIndex = 7;
            this.cbProvider.SelectedValueChanged += new System.EventHandler(this.CbProviderSelectedValueChanged);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label10.Location = new System.Drawing.Point(6, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 23);
            this.label10.TabIndex = 6;
            this.label10.Text = "Provider:";
            // 
            // tbAPNPasswort
            // 
            this.tbAPNPasswort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbAPNPasswort.Location = new System.Drawing.Point(103, 99);
            this.tbAPNPasswort.MaxLength = 16;
            this.tbAPNPasswort.Name = "tbAPNPasswort";
            this.tbAPNPasswort.Size = new System.Drawing.Size(363, 20);
            this.tbAPNPasswort.TabIndex = 5;
            this.tbAPNPasswort.UseSystemPasswordChar = true;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label7.Location = new System.Drawing.Point(6, 102);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 23);
            this.label7.TabIndex = 4;
            this.label7.Text = "Passwort:";
			this.label7.DoubleClick += new System.EventHandler(this.Label7DoubleClick);
            // 
            // tbAPNBenutzername
            // 
            this.tbAPNBenutzername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbAPNBenutzername.Location = new System.Drawing.Point(103, 73);
            this.tbAPNBenutzername.MaxLength = 32;
            this.tbAPNBenutzername.Name = "tbAPNBenutzername";
            this.tbAPNBenutzername.Size = new System.Drawing.Size(363, 20);
            this.tbAPNBenutzername.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label8.Location = new System.Drawing.Point(6, 76);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 23);
            this.label8.TabIndex = 2;
            this.label8.Text = "Benutzername:";
            // 
            // tbAPNHostname
            // 
            this.tbAPNHostname.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbAPNHostname.Location = new System.Drawing.Point(103, 47);
            this.tbAPNHostname.MaxLength = 32;
            this.tbAPNHostname.Name = "tbAPNHostname";
            this.tbAPNHostname.Size = new System.Drawing.Size(363, 20);
            this.tbAPNHostname.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label9.Location = new System.Drawing.Point(6, 50);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 23);
            this.label9.TabIndex = 0;
            this.label9.Text = "Serveradresse:";
            // 
            // btnAuslesen
            // 
            this.btnAuslesen.Location = new System.Drawing.Point(12, 400);
            this.btnAuslesen.Name = "btnAuslesen";
            this.btnAuslesen.Size = new System.Drawing.Size(106, 23);
            this.btnAuslesen.TabIndex = 3;
            this.btnAuslesen.Text = "Auslesen";
            this.btnAuslesen.UseVisualStyleBackColor = true;
            this.btnAuslesen.Click += new System.EventHandler(this.BtnAuslesenClick);
            // 
            // btnProgrammieren
            // 
            this.btnProgrammieren.Location = new System.Drawing.Point(12, 429);
            this.btnProgrammieren.Name = "btnProgrammieren";
            this.btnProgrammieren.Size = new System.Drawing.Size(106, 23);
            this.btnProgrammieren.TabIndex = 4;
            this.btnProgrammieren.Text = "Programmieren";
            this.btnProgrammieren.UseVisualStyleBackColor = true;
            this.btnProgrammieren.Click += new System.EventHandler(this.BtnProgrammierenClick);
            // 
            // btnOeffnen
            // 
            this.btnOeffnen.Location = new System.Drawing.Point(148, 400);
            this.btnOeffnen.Name = "btnOeffnen";
            this.btnOeffnen.Size = new System.Drawing.Size(106, 23);
            this.btnOeffnen.TabIndex = 5;
            this.btnOeffnen.Text = "Öffnen ...";
            this.btnOeffnen.UseVisualStyleBackColor = true;
            this.btnOeffnen.Click += new System.EventHandler(this.BtnOeffnenClick);
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Location = new System.Drawing.Point(148, 429);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(106, 23);
            this.btnSpeichern.TabIndex = 6;
            this.btnSpeichern.Text = "Speichern ...";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Click += new System.EventHandler(this.BtnSpeichernClick);
            // 
            // progressBar
            // 
            this.progressBar.Enabled = false;
            this.progressBar.Location = new System.Drawing.Point(278, 429);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(200, 23);
            this.progressBar.TabIndex = 7;
            this.progressBar.Visible = false;
            // 
            // EMailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 476);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.btnOeffnen);
            this.Controls.Add(this.btnProgrammieren);
            this.Controls.Add(this.btnAuslesen);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EMailForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "E-Mail Konfigurator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnOeffnen;
        private System.Windows.Forms.Button btnProgrammieren;
        private System.Windows.Forms.Button btnAuslesen;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbAPNHostname;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbAPNBenutzername;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbAPNPasswort;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbProvider;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbSMTPServer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbSMTPBenutzer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbSMTPPasswort;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbEMailAdresse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbEMailBetreff;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbEMailAbsender;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
