/*
 * Lets the user record, play back and upload three spoken announcements (identification,
 * connection setup and fault) as WAV files, and sends a chosen file over a serial port to a
 * connected device. Recording captures 8 kHz, 8-bit mono from the default input into a file named
 * in the slot's text box, and playback runs that file through one shared output. One capture
 * stream, writer, reader and output are shared by all three slots, so each handler disables the
 * other slots' buttons while it is busy and turns them back on when it stops. A one-second timer
 * limits recording length, and a 10 ms timer drives the level meters. Uploads run on a
 * BackgroundWorker that syncs with the device byte by byte, sends the audio data in chunks of up
 * to 256 bytes and reports progress back to the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Media;
using NAudio.Wave;
using NAudio.CoreAudioApi;

namespace PRS
{	
	public class RecorderForm : Form
	{
        /// <summary>
        /// Used only by TimerVUMeterTick, which asks it for the default playback endpoint on every
        /// tick.
        /// </summary>
        private MMDeviceEnumerator enumerator = new MMDeviceEnumerator();
        
        /// <summary>
        /// Capture stream shared by all three recording handlers; it is non-null only while a
        /// recording runs and is disposed and cleared in the stop branch.
        /// </summary>
        private WaveIn waveInStream;
		/// <summary>
		/// Playback output shared by the three playback handlers; the stop branches and
		/// waveOutStream_PlaybackStopped both dispose it and set it to null.
		/// </summary>
		private WaveOut waveOutStream;
        /// <summary>
        /// Reader for the file being uploaded; the worker opens it on the device's sync reply, and
        /// BackgroundWorkerRunWorkerCompleted closes it on the UI thread.
        /// </summary>
        private WaveFileReader wfreader;
        /// <summary>
        /// Destination for captured audio; waveInStream_DataAvailable writes to it only while it is
        /// non-null.
        /// </summary>
        private WaveFileWriter writer;
        /// <summary>
        /// Decoding reader that feeds the playback output; it is opened when playback starts and
        /// closed when playback stops.
        /// </summary>
        private AudioFileReader reader;
		/// <summary>
		/// Default file names, used only to fill the three text boxes in the constructor; the
		/// recording handlers put in the same literals again when a box is empty.
		/// </summary>
		private String stringAnsageIdentifikation;
		private String stringAnsageAufbau;
		private String stringAnsageStoerung;
		/// <summary>
		/// One playing flag and one recording flag per slot; each click handler tests its own flag
		/// to decide between its start and stop branches.
		/// </summary>
		private Boolean bAnsageWiedergabe;
		private Boolean bAnsageAufnahme;
        private Boolean bAnsageAufbauWiedergabe;
        private Boolean bAnsageAufbauAufnahme;
        private Boolean bAnsageStoerungWiedergabe;
        private Boolean bAnsageStoerungAufnahme;
		/// <summary>
		/// Seconds of recording left; set to 20 or 5 when a recording starts, and TimerTick stops
		/// the active recording when it reaches 0.
		/// </summary>
		private int timeLeft;
		
		/// <summary>
		/// Supplies the record, stop and playback icons that the handlers swap onto the buttons as
		/// their state changes.
		/// </summary>
		readonly ResourceManager resources = new System.Resources.ResourceManager("PRS.Properties.Resource",System.Reflection.Assembly.GetExecutingAssembly());
		
		
		/// <summary>
		/// Reply bytes from the device that BackgroundWorkerDoWork acts on; the sync reply 22 is
		/// matched as a literal in the same switch.
		/// </summary>
		const int ACKNOWLEDGE = 6;
		const int NOACKNOWLEDGE = 21;
		const int ERROR = 24;
		/// <summary>
		/// Result object handed from BackgroundWorkerDoWork to BackgroundWorkerRunWorkerCompleted
		/// through e.Result; an lBytesTotal of 0 there means nothing counts as transferred.
		/// </summary>
		private class FileTransfer
		{
			public string strFileName { get; set;}
			public Int64 lBytesTotal { get; set; }		
		}
		
		private Exception exception;
		/// <summary>
		/// Byte count of the last chunk read; the next loop pass in BackgroundWorkerDoWork sends
		/// exactly this many bytes from the buffer.
		/// </summary>
		private int iBytesRead;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnAnsageAufbauOeffnen;
		private System.Windows.Forms.ProgressBar pbVUMeterS;
		private System.Windows.Forms.ProgressBar pbVUMeterV;
		private System.Windows.Forms.Timer timerVUMeter;
		private System.Windows.Forms.ProgressBar pbVUMeterI;
		private System.Windows.Forms.CheckBox cbAufnahmeFreischalten;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnStoerungUpload;
		private System.Windows.Forms.Button btnAufbauUpload;
		private System.Windows.Forms.Button btnAnsageUpload;
		private System.Windows.Forms.Label lblStatus;
		private System.ComponentModel.BackgroundWorker backgroundWorker;
		private System.IO.Ports.SerialPort serialPort;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.TextBox tbAnsageStoerung;
		private System.Windows.Forms.Button btnAnsageStoerungOeffnen;
		private System.Windows.Forms.Button btnStoerungAufnahme;
		private System.Windows.Forms.Button btnStoerungWiedergabe;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox tbAnsageAufbau;
		private System.Windows.Forms.Button btnAufbauAufnahme;
		private System.Windows.Forms.Button btnAufbauWiedergabe;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBoxUebertragung;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.TextBox tbAnsageIdentifikation;
		private System.Windows.Forms.Button btnAnsageAufnahmeOeffnen;
		private System.Windows.Forms.Button btnAnsageAufnahme;
		private System.Windows.Forms.Button btnAnsageWiedergabe;
		private System.Windows.Forms.GroupBox groupBoxAnsagetext;
		
		/// <summary>
		/// Builds the controls, fills the text boxes with the default names, resets all slot flags
		/// and opens the given serial port before the form is used.
		/// </summary>
		public RecorderForm(String portname)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			//backgroundWorker initialisieren
			backgroundWorker.WorkerReportsProgress = true;
			// Cancellation is requested by the worker itself after a finished or refused transfer.
			backgroundWorker.WorkerSupportsCancellation = true;
			
			stringAnsageIdentifikation = "ansage_identifikation.wav";
			stringAnsageAufbau = "ansage_aufbau.wav";
			stringAnsageStoerung = "ansage_stoerung.wav";
			
			tbAnsageIdentifikation.Text = stringAnsageIdentifikation;
			tbAnsageAufbau.Text = stringAnsageAufbau;
			tbAnsageStoerung.Text = stringAnsageStoerung;

			bAnsageWiedergabe = false;
			bAnsageAufnahme = false;
            bAnsageAufbauWiedergabe = false;
            bAnsageAufbauAufnahme = false;
            bAnsageStoerungWiedergabe = false;
            bAnsageStoerungAufnahme = false;
            
            // Only the port name comes from the caller; the other port settings come from
            // InitializeComponent, which sets none of them.
            serialPort.PortName = portname;
			// try to open serial port up to 9 times
			for (int i = 1; i < 10; i++)
			{
				// try to open serial port			
				try
				{
					// The loop runs for i = 1 to 9, so the port is tried at most nine times, and
					// an open port ends the loop at once.
					serialPort.Open();
				}
				catch (Exception ex)
				{
					// Only the most recent failure is kept.
					exception = ex;
				}
				
				if(serialPort.IsOpen)
				{
					break;
				}
			}
			
			if(!serialPort.IsOpen)
			{
				// If all nine attempts fail, the user is told which port failed and the form is
				// closed.
				MessageBox.Show("Die serielle Schnittstelle "+ serialPort.PortName + " konnte nicht geöffnet werden.","PRS",MessageBoxButtons.OK,MessageBoxIcon.Error);
				Close();
			}
		}
		
        /// <summary>
        /// Runs for each captured buffer and appends only e.BytesRecorded bytes, because the buffer
        /// can be larger than the data that was filled.
        /// </summary>
        private void waveInStream_DataAvailable(object sender, WaveInEventArgs e)
        {
            // A buffer that arrives after the stop branch has cleared the writer is dropped
            // instead of written.
            if (this.writer != null)
            {
                this.writer.Write(e.Buffer, 0, e.BytesRecorded);
                // Flushing after every buffer keeps the file on disk current while recording
                // continues.
                this.writer.Flush();
            }
        }

		
		//
		// Aufnahme Ansage - Button
		//
		void BtnAnsageAufnahmeClick(object sender, EventArgs e)
		{
			// Acts as a toggle: the stop branch runs when this slot is already recording, and the
			// start branch runs otherwise.
			if (this.bAnsageAufnahme == true)
			{
				this.bAnsageAufnahme = false;
				
				// All playback buttons come back, but the recording buttons come back only through
				// the unlock check box handler.
				btnAnsageWiedergabe.Enabled = true;
				btnAufbauWiedergabe.Enabled = true;
				btnStoerungWiedergabe.Enabled = true;
				// The other recording buttons come back only while recording is unlocked.
				CbAufnahmeFreischaltenCheckedChanged(sender, e);
				
				// Capture is stopped and disposed before the writer is closed, so no buffer is
				// written into a closed file.
				this.waveInStream.StopRecording();
				this.waveInStream.Dispose();
				this.waveInStream = null;

				// Closing the WAV writer completes the file, so it can be played back or uploaded
				// afterwards.
				this.writer.Close();
				this.writer = null;

				// The timer is stopped here as well when the countdown reaches zero, because
				// TimerTick calls this branch.
				timer.Stop();
								
				btnAnsageAufnahme.Image = ((System.Drawing.Image)(this.resources.GetObject("record-icon.image")));
				btnAnsageAufnahme.Text = "Aufnahme";	
			}	
			else
			{
				// The flag is set before the buttons are disabled, so a second click takes the
				// stop branch.
				this.bAnsageAufnahme = true;

				// While recording, playback and the other recordings (they share the capture device
				// and the writer) stay off.
				btnAnsageWiedergabe.Enabled = false;
				// The other recordings are blocked because the capture stream and the writer are
				// single shared fields.
				btnAufbauWiedergabe.Enabled = false;
				btnStoerungWiedergabe.Enabled = false;
				btnAufbauAufnahme.Enabled = false;
				btnStoerungAufnahme.Enabled = false;
				
				this.waveInStream = new WaveIn();
				// 8000 samples per second, 8 bits, one channel: the format the file is written in
				// and the data that is later uploaded.
				this.waveInStream.WaveFormat = new WaveFormat(8000,8,1);
				
				// Normalizes the file name, for example "gruss" becomes "gruss.wav", and an empty
				// box falls back to the default name.
				if(tbAnsageIdentifikation.Text.Length > 0)
				{
					if(tbAnsageIdentifikation.Text.EndsWith(".wav") == false)
					{
						tbAnsageIdentifikation.Text = tbAnsageIdentifikation.Text + ".wav";
					}
				}
				else
				{
					tbAnsageIdentifikation.Text = "ansage_identifikation.wav";
				}

				// A relative name is resolved against the current directory, and an existing file
				// with that name is overwritten.
				this.writer = new WaveFileWriter(tbAnsageIdentifikation.Text, this.waveInStream.WaveFormat);
				this.waveInStream.DataAvailable += new EventHandler<WaveInEventArgs>(waveInStream_DataAvailable);				
				// The handler is attached before capture starts, so the first buffer already
				// reaches the writer.
				this.waveInStream.StartRecording();

				// The identification announcement may run 20 seconds; the other two slots allow 5.
				timeLeft = 20;
				timer.Start();
				
				btnAnsageAufnahme.Image = ((System.Drawing.Image)(this.resources.GetObject("stop-icon.image")));
				// Shows the starting value of the countdown that TimerTick then updates each
				// second.
				btnAnsageAufnahme.Text = "00:20";	
				
			}				
		}

        /// <summary>
        /// Runs when the output stops, whether it ends on its own or is stopped. Because the output
        /// is shared, it resets all three playback slots, hides every meter and restores every
        /// playback button.
        /// </summary>
        void waveOutStream_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            this.reader.Close();
            this.reader = null;
            this.waveOutStream.Dispose();
            this.waveOutStream = null;
			pbVUMeterI.Visible = false;
			pbVUMeterV.Visible = false;
			pbVUMeterS.Visible = false;

			this.bAnsageWiedergabe = false;
			// Recording buttons come back only while the unlock check box is checked, here and in
			// each playback stop branch.
			if(cbAufnahmeFreischalten.Checked == true)
			{
				btnAnsageAufnahme.Enabled = true;
			}
            this.bAnsageAufbauWiedergabe = false;
            if (cbAufnahmeFreischalten.Checked == true)
            {
                btnAufbauAufnahme.Enabled = true;
            }
            this.bAnsageStoerungWiedergabe = false;
            if (cbAufnahmeFreischalten.Checked == true)
            {
                btnStoerungAufnahme.Enabled = true;
            }
            
			btnAnsageWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("playback-start-icon.image")));
			btnAnsageWiedergabe.Text = "Wiedergabe";	
			btnAnsageWiedergabe.Enabled = true;
			
            btnAufbauWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("playback-start-icon.image")));
            btnAufbauWiedergabe.Text = "Wiedergabe";
            btnAufbauWiedergabe.Enabled = true;
            
            
            btnStoerungWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("playback-start-icon.image")));
            btnStoerungWiedergabe.Text = "Wiedergabe";
            btnStoerungWiedergabe.Enabled = true;
        }
		
        void BtnAnsageWiedergabeClick(object sender, EventArgs e)
		{	
			// Only this slot checks that the file exists first; the other two slots catch the
			// exception from opening the reader instead.
			if (File.Exists(tbAnsageIdentifikation.Text))
			{			
				// Toggle: the stop branch runs while this slot is playing, and the start branch
				// runs otherwise.
				if(this.bAnsageWiedergabe == true)
				{
					this.bAnsageWiedergabe = false;
					pbVUMeterI.Visible = false;
					
					if(cbAufnahmeFreischalten.Checked == true)
					{
						btnAnsageAufnahme.Enabled = true;
					    btnAufbauAufnahme.Enabled = true;
                        btnStoerungAufnahme.Enabled = true;
					}
					
					btnAnsageWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("playback-start-icon.image")));
					btnAnsageWiedergabe.Text = "Wiedergabe";
					// Stops and disposes the output before closing the reader that feeds it.
					this.waveOutStream.Stop();
					this.waveOutStream.Dispose();
					this.waveOutStream = null;
					
					this.reader.Close();
					this.reader = null;
					
					btnAnsageWiedergabe.Enabled = true;
					btnAufbauWiedergabe.Enabled = true;
                    btnStoerungWiedergabe.Enabled = true;
				}
				else
				{
					this.bAnsageWiedergabe = true;
					// The level meter appears next to the button while playback runs; clicking it
					// calls this handler and stops playback.
					pbVUMeterI.Visible = true;
					
					// Recording is blocked during playback because playback and recording share
					// button state and the audio fields.
					btnAnsageAufnahme.Enabled = false;
					btnAufbauAufnahme.Enabled = false;
                    btnStoerungAufnahme.Enabled = false;
					
					btnAufbauWiedergabe.Enabled = false;
					btnStoerungWiedergabe.Enabled = false;
								
					this.waveOutStream = new WaveOut();
					this.reader = new AudioFileReader(tbAnsageIdentifikation.Text);
					// The stopped handler is attached before Play so that reaching the end of the
					// file also resets the form.
					this.waveOutStream.PlaybackStopped += new EventHandler<StoppedEventArgs>(waveOutStream_PlaybackStopped);
					this.waveOutStream.Init(this.reader);
					this.waveOutStream.Play();
	
					btnAnsageWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("stop-icon.image")));
					btnAnsageWiedergabe.Text = "Stopp";	
				}
			}
			else
			{
				MessageBox.Show("Die angegebene Datei wurde nicht im Programmverzeichnis gefunden!","Fehler in der Wiedergabe", MessageBoxButtons.OK);
			}
		}
		
		/// <summary>
		/// Lets the user pick an existing WAV for this slot; SafeFileName holds only the file name,
		/// so later steps look for it in the current directory, where the dialog also starts.
		/// </summary>
		void BtnAnsageAufnahmeOeffnenClick(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			
			openFileDialog.Filter = "wav files (*.wav)|*.wav|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
								
			if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
				tbAnsageIdentifikation.Text = openFileDialog.SafeFileName;	
			}
			
		}
		
		//
		// Timer für Aufnahmezeit
		//
		void TimerTick(object sender, EventArgs e)
		{	
			// Counts down once per second; for example, 20 becomes 19 and shows "00:19", while 9
			// shows "00:09" through the zero-padding branch.
			timeLeft--;
			string stringZeit;
			
			if (timeLeft > 9)
			{
				stringZeit = "00:" + timeLeft.ToString();
			}
			else
			{
				stringZeit = "00:0" + timeLeft.ToString();
			}

			// The active slot's button shows the remaining time, and the other two are reset to
			// their idle text.
			if (this.bAnsageAufnahme == true)
			{
				this.btnAnsageAufnahme.Text = stringZeit;
			}
			else
			{
				this.btnAnsageAufnahme.Text = "Aufnahme";
			}
			
            if (this.bAnsageAufbauAufnahme == true)
			{
				this.btnAufbauAufnahme.Text = stringZeit;
			}
			else
			{
				this.btnAufbauAufnahme.Text = "Aufnahme";
			}
            
            if (this.bAnsageStoerungAufnahme == true)
			{
				this.btnStoerungAufnahme.Text = stringZeit;
			}
			else
			{
				this.btnStoerungAufnahme.Text = "Aufnahme";
			}


			// At zero, the active slot's handler is called with null event arguments and runs its
			// stop branch, which also stops the timer.
			if (timeLeft == 0)
			{
				
				if(bAnsageAufnahme == true)
				{
					BtnAnsageAufnahmeClick(sender,null);
				}
				
                if(bAnsageAufbauAufnahme == true)
				{
					BtnAufbauAufnahmeClick(sender,null);
				}

                if (bAnsageStoerungAufnahme == true)
				{
					BtnStoerungAufnahmeClick(sender,null);
				}
				
			}
		}
				
		//
		// Daten von UART einlesen
		//
		int RecorderReadData(int readTimeout)
		{
			int iRetval;
			
			this.serialPort.ReadTimeout = readTimeout;
			
			try
			{
				iRetval = this.serialPort.ReadByte();
			}
			catch(TimeoutException)
			{
				iRetval = -1;
			}
			
			return(iRetval);
		}
		
		//
		// UI vom Thread aus aktualisieren
		//
		Boolean RecordLabelSet(String String)
		{
			this.lblStatus.Text = String;
			return(true);						
		}
		
		//
		// Hintergrundprozess zur Übertragung der Ansagetexte
		//
		void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			// The transfer protocol: send the slot's command, then repeat the sync byte until the
			// device answers 22; then open the file and send its audio data in chunks of up to 256
			// bytes, sending the next chunk after each ACK and the same chunk again after each
			// NACK.
			iBytesRead = 0;
			byte[] buffer;
	  		const int MAX_BUFFER = 256;
	  		int percentComplete;
	  		bool bTransmissionActive = false;
	  		int iTimeout = 0;
			
	  		// Struktur mit relevanten Übertragungsinfos
			FileTransfer fileTransfer = new FileTransfer();
			
			// Daten für Übertragung zurücksetzen
			fileTransfer.lBytesTotal = 0;
			
			BackgroundWorker worker = sender as BackgroundWorker;
			
			buffer = new byte[MAX_BUFFER];
			
			// The clicked upload button is passed as the argument, and its Name selects both the
			// file and the command string.
			Button btn = (Button)e.Argument;
            // With an unknown name, no command is sent and strFileName stays null.
            switch (btn.Name)
            {
                case "btnAufbauUpload":
                        fileTransfer.strFileName = tbAnsageAufbau.Text;
                        // Download Ansagetext Verbindungsaufbau
                        serialPort.Write("@75\r");
                        break;
                        
                case "btnAnsageUpload":
                        fileTransfer.strFileName = tbAnsageIdentifikation.Text;
                        // Download Ansagetext Identifikation
                        serialPort.Write("@77\r");
                        break;
                        
                case "btnStoerungUpload":
                        fileTransfer.strFileName = tbAnsageStoerung.Text;
                        // Download Ansagetext Störung
                        serialPort.Write("@82\r");
                        break;
                
                default:
                        break;
            }
            
            // The loop ends only by returning: on a final reply, an error or cancellation.
            while(true)
			{
				// Überprüfen, ob BackgroundProzess abgebrochen werden soll
				if(worker.CancellationPending == true)
				{
					e.Cancel = true;
					return;
				}

            	// try...catch fängt nun Fehler ab, die bei Übertragung auftreten
				try
				{
					// Once the transfer is active, each loop pass sends the chunk currently in the
					// buffer; a NACK leaves the buffer unchanged, so the same chunk is sent again.
					if(bTransmissionActive == true)
					{
						// Bereich aus Daten wegschreiben
						serialPort.Write(buffer,0,iBytesRead); 
					}	
					else
					{
						// UI aktualisieren
						this.Invoke(new Func<String,Boolean>(RecordLabelSet),"SYNC...");
	
						// Kommandobyte für Synchro senden 
						serialPort.Write("\x16");
					}
						
					int iReadData;
					// Ansage auslesen	
					iReadData = RecorderReadData(2000);
				
					// Entscheidend ist das empfangene Zeichen
					switch (iReadData)
					{
						// <SYN = Acknowledge>
						case 22:	
							// The reader is opened only after sync succeeds, so a failed sync
							// leaves wfreader null.
							this.Invoke(new Func<String,Boolean>(RecordLabelSet),"SYNC...OK");
							
							// eigentliche Übertragung ist jetzt gestartet
							bTransmissionActive = true;
							wfreader = new WaveFileReader(fileTransfer.strFileName);
							
							// Ansagetext einlesen
							fileTransfer.lBytesTotal = 0;
							// Reads the first chunk; it is sent at the top of the next loop pass.
							iBytesRead = wfreader.Read(buffer,0,MAX_BUFFER);	
							
							// A file with no audio data ends the transfer with a count of 0.
							if(iBytesRead == 0)
							{
								this.Invoke(new Func<String,Boolean>(RecordLabelSet),"File empty!");
								e.Result = fileTransfer;
								return;
							}
							
							// Anzahl Byte der Datei aktualisieren
							fileTransfer.lBytesTotal += iBytesRead;
							// Progress is bytes read so far over the data length; for example, 256
							// of 1024 bytes gives 25 percent. The product is computed in Int64, so
							// large files do not overflow.
							percentComplete = (int)(fileTransfer.lBytesTotal * 100 / wfreader.Length);						
							worker.ReportProgress(percentComplete);							
							break;
					
						// ACK
						case ACKNOWLEDGE:	
							// Ansagetext einlesen
							iBytesRead = wfreader.Read(buffer,0,MAX_BUFFER);	
							
							// fertig mit dem einlesen
							if(iBytesRead == 0)
							{
								// A read of 0 bytes means the whole file has been acknowledged;
								// the returned result carries the total, which the completion
								// handler reports as success.
								this.Invoke(new Func<String,Boolean>(RecordLabelSet),fileTransfer.lBytesTotal.ToString() + " Bytes übertragen!");
								backgroundWorker.CancelAsync();
								e.Result = fileTransfer;	
								return;
							}
	
							// Anzahl Byte der Datei aktualisieren
							fileTransfer.lBytesTotal += iBytesRead;
							percentComplete = (int)(fileTransfer.lBytesTotal * 100 / wfreader.Length);						
							worker.ReportProgress(percentComplete);
							this.Invoke(new Func<String,Boolean>(RecordLabelSet),fileTransfer.lBytesTotal.ToString() + " von " + wfreader.Length.ToString() + " Bytes");
							break;
					
						// NACK
						case NOACKNOWLEDGE:
							// Only the label changes here; the loop sends the unchanged buffer
							// again.
							this.Invoke(new Func<String,Boolean>(RecordLabelSet),"NACK");
							break;
					
						// This reply ends the transfer at once, and the count is set to 0 so that
						// the completion handler reports that nothing was transferred.
						case ERROR:
							this.Invoke(new Func<String,Boolean>(RecordLabelSet),"Speicher ist voll, Übertragung abgebrochen!");
							backgroundWorker.CancelAsync();
							fileTransfer.lBytesTotal = 0;
							e.Result = fileTransfer;	
							return;
						
						// Covers a timeout (-1) and any unexpected byte.
						default:
							// Falls Übertragung schon aktiv ist, wurde Schnittstelle nicht richtig initialisiert
							if(bTransmissionActive == true)
							{
								// After sync, a missing or unknown reply ends the transfer with a
								// count of 0.
								this.Invoke(new Func<String,Boolean>(RecordLabelSet),"TIMEOUT");
								fileTransfer.lBytesTotal = 0;
								e.Result = fileTransfer;
								return;
							}
							
							// 10 mal versuchen, Verbindung mit PRS aufzubauen					
							if(iTimeout >= 90)
							{
								e.Result = fileTransfer;
								return;
							}
							else
							{
								iTimeout += 10;
								worker.ReportProgress(iTimeout);
							}
							break;
					}
				
				}
				catch(Exception ex)
				{
					// The error is shown and the transfer ends with no bytes counted.
					MessageBox.Show(ex.ToString(),"Ausnahmefehler");
					// Setting the count to 0 makes the completion handler report failure.
					fileTransfer.lBytesTotal = 0;
					e.Result = fileTransfer;
					return;
				}
			}			
		}
		
		//
		// Status der Übertragung auf Form zeigen
		//
		void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			this.progressBar.Value = e.ProgressPercentage;
		}
		
		//
		// Hintergrundprozess beendet
		//
		void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if(this.wfreader != null)
			{
				this.wfreader.Close();
				this.wfreader.Dispose();
				this.wfreader = null;
			}

			// e.Cancelled is true only if DoWork set e.Cancel, which happens when a cancellation
			// request is found at the top of its loop.
			if(e.Cancelled)
			{
				this.btnAnsageUpload.Enabled = true;
                this.btnAufbauUpload.Enabled = true;
                this.btnStoerungUpload.Enabled = true;
			}
			else
			{
				// Erfolg oder Fehler?
				if(e.Error != null)
				{
					MessageBox.Show("Error: " + e.Error.Message);
				}
				else
				{
					// Result is set on every return path in DoWork; after cancellation or an
					// unhandled error, reading it throws, so it is read only here.
					FileTransfer fileTransfer = e.Result as FileTransfer;
					// A byte count of 0 means sync never succeeded, the file held no audio data, or the
					// device refused the data or stopped answering.
					if(fileTransfer.lBytesTotal > 0)
					{
						this.Invoke(new Func<String,Boolean>(RecordLabelSet),"OK");
						MessageBox.Show("Es wurden " + fileTransfer.lBytesTotal.ToString() + " Bytes erfolgreich übertragen!","Ansagetexte",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					}
					else
					{
						MessageBox.Show("Es konnten keine Daten übertragen werden!","Ansagetexte",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					}														
				}				
			}

			// Form wieder aktivieren
			this.Enabled = true;
			// The bar is reset and the transfer group is hidden again for the next upload.
			this.progressBar.Value = 0;
			
			groupBoxUebertragung.Visible = false;
			
			btnAnsageUpload.Enabled = true;
		    btnAufbauUpload.Enabled = true;
            btnStoerungUpload.Enabled = true;
		}

		//
		// Recorder Form geschlossen
		//
		void RecorderFormFormClosed(object sender, FormClosedEventArgs e)
		{
			// serielle Schnittstelle schließen
			int iLoop;
			
			for(iLoop = 0;iLoop < 10;iLoop++)
			{
				try
				{
					this.serialPort.Close();
				}
				catch
				{
					
				}
				
				if(!this.serialPort.IsOpen)
				{
					// port closed
					break;
				}
			}
		}

        #region Aufnahme Ansage 2: Verbindungsaufbau
        /// <summary>
        /// Toggles recording for the fault announcement, following the same steps as the
        /// identification slot but limited to 5 seconds.
        /// </summary>
        void BtnStoerungAufnahmeClick(object sender, EventArgs e)
		{
			if (this.bAnsageStoerungAufnahme == true)
			{
				this.bAnsageStoerungAufnahme = false;
				
				btnStoerungWiedergabe.Enabled = true;
				btnAnsageWiedergabe.Enabled = true;
				btnAufbauWiedergabe.Enabled = true;
				// Brings the recording buttons back only if recording is unlocked.
				CbAufnahmeFreischaltenCheckedChanged(sender, e);
				
				this.waveInStream.StopRecording();
				this.waveInStream.Dispose();
				this.waveInStream = null;

				this.writer.Close();
				this.writer = null;

				timer.Stop();
								
				btnStoerungAufnahme.Image = ((System.Drawing.Image)(this.resources.GetObject("record-icon.image")));
				btnStoerungAufnahme.Text = "Aufnahme";	
			}	
			else
			{
				this.bAnsageStoerungAufnahme = true;

				btnStoerungWiedergabe.Enabled = false;
				btnAnsageWiedergabe.Enabled = false;
				btnAufbauWiedergabe.Enabled = false;
				btnAnsageAufnahme.Enabled = false;
				btnAufbauAufnahme.Enabled = false;
				
				this.waveInStream = new WaveIn();
				this.waveInStream.WaveFormat = new WaveFormat(8000, 8, 1);
				
				if(tbAnsageStoerung.Text.Length > 0)
				{
					if(tbAnsageStoerung.Text.EndsWith(".wav") == false)
					{
						tbAnsageStoerung.Text = tbAnsageStoerung.Text + ".wav";
					}
				}
				else
				{
					tbAnsageStoerung.Text = "ansage_stoerung.wav";
				}

				this.writer = new WaveFileWriter(tbAnsageStoerung.Text, this.waveInStream.WaveFormat);
				this.waveInStream.DataAvailable += new EventHandler<WaveInEventArgs>(waveInStream_DataAvailable);				
				this.waveInStream.StartRecording();

				// Timer für Anzeige der Restzeit
				timeLeft = 5;
				// Enabling the timer has the same effect as timer.Start in the other handlers.
				timer.Enabled = true;

				btnStoerungAufnahme.Image = ((System.Drawing.Image)(this.resources.GetObject("stop-icon.image")));
				btnStoerungAufnahme.Text = "00:05";	
				
			}				
		}

		/// <summary>
		/// File picker for the connection setup slot; like the identification slot's picker, it
		/// stores only the file name.
		/// </summary>
		void BtnAnsageAufbauOeffnenClick(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			
			openFileDialog.Filter = "wav files (*.wav)|*.wav|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
								
			if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
				tbAnsageAufbau.Text = openFileDialog.SafeFileName;	
			}
			
		}

		/// <summary>
		/// File picker for the fault slot, working the same way.
		/// </summary>
		void BtnAnsageStoerungOeffnenClick(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			
			openFileDialog.Filter = "wav files (*.wav)|*.wav|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
								
			if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
				tbAnsageStoerung.Text = openFileDialog.SafeFileName;	
			}
			
		}
		
		/// <summary>
		/// Toggles recording for the connection setup announcement. Unlike the other two slots, it
		/// creates the file before setting the flag or disabling any buttons.
		/// </summary>
		void BtnAufbauAufnahmeClick(object sender, EventArgs e)
		{
			if (this.bAnsageAufbauAufnahme == true)
			{
				this.bAnsageAufbauAufnahme = false;
				
				btnAufbauWiedergabe.Enabled = true;
				btnAnsageWiedergabe.Enabled = true;
				btnStoerungWiedergabe.Enabled = true;
				CbAufnahmeFreischaltenCheckedChanged(sender, e);
				
				this.waveInStream.StopRecording();
				this.waveInStream.Dispose();
				this.waveInStream = null;

				this.writer.Close();
				this.writer = null;

				timer.Stop();
								
				btnAufbauAufnahme.Image = ((System.Drawing.Image)(this.resources.GetObject("record-icon.image")));
				btnAufbauAufnahme.Text = "Aufnahme";	
			}	
			else
			{
				// The capture stream is created first because its WaveFormat is needed to create
				// the writer.
				this.waveInStream = new WaveIn();
				this.waveInStream.WaveFormat = new WaveFormat(8000, 8, 1);
				
				if(tbAnsageAufbau.Text.Length > 0)
				{
					if(tbAnsageAufbau.Text.EndsWith(".wav") == false)
					{
						tbAnsageAufbau.Text = tbAnsageAufbau.Text + ".wav";
					}
				}
				else
				{
					tbAnsageAufbau.Text = "ansage_aufbau.wav";
				}

				try
				{
					// If the file cannot be created, the message is shown and the method returns
					// before the flag is set, so the next click tries again.
					this.writer = new WaveFileWriter(tbAnsageAufbau.Text, this.waveInStream.WaveFormat);
				}
                catch
            	{
					MessageBox.Show("Die Datei " + tbAnsageAufbau.Text + " konnte nicht geöffnet werden!", "Fehler bei der Aufnahme", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// The capture stream that was never started is disposed and cleared, so the
					// form is left with no recording state.
					this.waveInStream.Dispose();
					this.waveInStream = null;
					return;
				}
				this.bAnsageAufbauAufnahme = true;

				btnAufbauWiedergabe.Enabled = false;
				btnAnsageWiedergabe.Enabled = false;
				btnStoerungWiedergabe.Enabled = false;
				btnAnsageAufnahme.Enabled = false;
				btnStoerungAufnahme.Enabled = false;
				// The handler is attached only after the writer exists, so no buffer arrives while
				// the writer is null.
				this.waveInStream.DataAvailable += new EventHandler<WaveInEventArgs>(waveInStream_DataAvailable);				
				this.waveInStream.StartRecording();
				
				// Timer für Anzeige der Restzeit
				timeLeft = 5;
				timer.Enabled = true;

				
				btnAufbauAufnahme.Image = ((System.Drawing.Image)(this.resources.GetObject("stop-icon.image")));
				btnAufbauAufnahme.Text = "00:05";	
				
			}				
		}
		
        /// <summary>
        /// Toggles playback for the connection setup slot, with a stop branch that matches the
        /// identification slot's.
        /// </summary>
        void BtnAufbauWiedergabeClick(object sender, EventArgs e)
		{	
			if(this.bAnsageAufbauWiedergabe == true)
			{
				this.bAnsageAufbauWiedergabe = false;
				pbVUMeterV.Visible = false;
				
				if(cbAufnahmeFreischalten.Checked == true)
				{
					btnAnsageAufnahme.Enabled = true;
					btnAufbauAufnahme.Enabled = true;
                    btnStoerungAufnahme.Enabled = true;
				}
				
				btnAufbauWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("playback-start-icon.image")));
				btnAufbauWiedergabe.Text = "Wiedergabe";
				this.waveOutStream.Stop();
				this.waveOutStream.Dispose();
				this.waveOutStream = null;
				
				this.reader.Close();
				this.reader = null;
				
				btnAnsageWiedergabe.Enabled = true;
				btnAufbauWiedergabe.Enabled = true;
                btnStoerungWiedergabe.Enabled = true;
			}
			else
			{
				// The file is opened first: if it cannot be, the form stays as it was.
				try
                {
				  // Opening the reader first means that a missing or unreadable file leaves every
				  // flag and button as it was.
				  this.reader = new AudioFileReader(tbAnsageAufbau.Text);
                }
                catch
				{
					MessageBox.Show("Die Datei " + tbAnsageAufbau.Text + " konnte nicht wiedergegeben werden!", "Fehler bei der Wiedergabe", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				this.bAnsageAufbauWiedergabe = true;
				pbVUMeterV.Visible = true;
				
				btnAnsageAufnahme.Enabled = false;
				btnAufbauAufnahme.Enabled = false;
                btnStoerungAufnahme.Enabled = false;
				
				btnAnsageWiedergabe.Enabled = false;
				btnStoerungWiedergabe.Enabled = false;
			
				
				this.waveOutStream = new WaveOut();
				this.waveOutStream.PlaybackStopped += new EventHandler<StoppedEventArgs>(waveOutStream_PlaybackStopped);
				this.waveOutStream.Init(this.reader);
				this.waveOutStream.Play();

				btnAufbauWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("stop-icon.image")));
				btnAufbauWiedergabe.Text = "Stopp";	
			}
		}
		
		/// <summary>
		/// Toggles playback for the fault slot; its start branch opens the reader first, as the
		/// connection setup slot does.
		/// </summary>
		void BtnStoerungWiedergabeClick(object sender, EventArgs e)
		{	
			if(this.bAnsageStoerungWiedergabe == true)
			{
                this.bAnsageStoerungWiedergabe = false;
				pbVUMeterS.Visible = false;
				
				if(cbAufnahmeFreischalten.Checked == true)
				{
					btnAnsageAufnahme.Enabled = true;
					btnAufbauAufnahme.Enabled = true;
                    btnStoerungAufnahme.Enabled = true;
				}
				
				btnStoerungWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("playback-start-icon.image")));
				btnStoerungWiedergabe.Text = "Wiedergabe";
				this.waveOutStream.Stop();
				this.waveOutStream.Dispose();
				this.waveOutStream = null;
				
				this.reader.Close();
				this.reader = null;
				
				btnAnsageWiedergabe.Enabled = true;
				btnAufbauWiedergabe.Enabled = true;
                btnStoerungWiedergabe.Enabled = true;
			}
			else
			{
				try
                {
				  this.reader = new AudioFileReader(tbAnsageStoerung.Text);
                }
                catch
				{
					MessageBox.Show("Die Datei " + tbAnsageStoerung.Text + " konnte nicht wiedergegeben werden!", "Fehler bei der Wiedergabe", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				this.bAnsageStoerungWiedergabe = true;
				pbVUMeterS.Visible = true;
				
				btnAnsageAufnahme.Enabled = false;
				btnAufbauAufnahme.Enabled = false;
                btnStoerungAufnahme.Enabled = false;
				
				btnAnsageWiedergabe.Enabled = false;
				btnAufbauWiedergabe.Enabled = false;
							
				this.waveOutStream = new WaveOut();
				this.waveOutStream.PlaybackStopped += new EventHandler<StoppedEventArgs>(waveOutStream_PlaybackStopped);
				this.waveOutStream.Init(this.reader);
				this.waveOutStream.Play();

				btnStoerungWiedergabe.Image = ((System.Drawing.Image)(this.resources.GetObject("stop-icon.image")));
				btnStoerungWiedergabe.Text = "Stopp";	
			}
		}
		#endregion
	    
		/// <summary>
		/// Starts the upload for the identification slot. The text box must not be empty, but
		/// whether the file exists is found only later, when the worker opens it.
		/// </summary>
		void BtnAnsageUploadClick(object sender, EventArgs e)        
        {
			// Erst prüfen, ob überhaupt etwas aufgenommen wurde
			if (tbAnsageIdentifikation.Text.Length == 0)
            {
				MessageBox.Show("Es muß eine Audioaufnahme ausgewählt sein!", "Fehler Ansage für Identifikation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;	
			}	
	
			// All three upload buttons stay disabled until the completion handler runs, so
			// RunWorkerAsync is not called while the worker is busy.
			btnAnsageUpload.Enabled = false;
            btnAufbauUpload.Enabled = false;
            btnStoerungUpload.Enabled = false;
			
			groupBoxUebertragung.Visible = true;
            
            // Übertragung im Hintergrund starten
			backgroundWorker.RunWorkerAsync(btnAnsageUpload);
		}
		
        /// <summary>
        /// Starts the upload for the connection setup slot in the same way.
        /// </summary>
        void BtnAufbauUploadClick(object sender, EventArgs e)
        {
			// Erst prüfen, ob überhaupt etwas aufgenommen wurde
			if (tbAnsageAufbau.Text.Length == 0)
            {
				MessageBox.Show("Es muß eine Audioaufnahme ausgewählt sein!", "Fehler Ansage für Verbindungsaufbau", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;	
			}	
	
			btnAnsageUpload.Enabled = false;
            btnAufbauUpload.Enabled = false;
            btnStoerungUpload.Enabled = false;
			
			groupBoxUebertragung.Visible = true;
            
            // Übertragung im Hintergrund starten
			backgroundWorker.RunWorkerAsync(btnAufbauUpload);
		}
		
        /// <summary>
        /// Starts the upload for the fault slot in the same way.
        /// </summary>
        void BtnStoerungUploadClick(object sender, EventArgs e)
        {
			// Erst prüfen, ob überhaupt etwas aufgenommen wurde
			if (tbAnsageStoerung.Text.Length == 0)
            {
				MessageBox.Show("Es muß eine Audioaufnahme ausgewählt sein!", "Fehler Ansage für Stoerung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;	
			}
			
			btnAnsageUpload.Enabled = false;
            btnAufbauUpload.Enabled = false;
            btnStoerungUpload.Enabled = false;
			
			groupBoxUebertragung.Visible = true;
            
            // Übertragung im Hintergrund starten
			backgroundWorker.RunWorkerAsync(btnStoerungUpload);
        }
        
        // Aufnahmefunktion schützen
		void CbAufnahmeFreischaltenCheckedChanged(object sender, EventArgs e)
		{
			
			if (cbAufnahmeFreischalten.Checked == true)
			{
				btnAnsageAufnahme.Enabled = true;
				btnAufbauAufnahme.Enabled = true;
                btnStoerungAufnahme.Enabled = true;
			}
			else
			{
				btnAnsageAufnahme.Enabled = false;
				btnAufbauAufnahme.Enabled = false;
                btnStoerungAufnahme.Enabled = false;
			}

		}
		/// <summary>
		/// Runs every 10 ms and reads the default playback device's peak level (0.0 to 1.0), scaled
		/// to 0 to 100 to fit the progress bars; for example, 0.42 becomes 42.
		/// </summary>
		void TimerVUMeterTick(object sender, EventArgs e)
		{
			float fPeak;
			int iPeak;
			MMDevice defaultDevice;
			
			defaultDevice = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Console);
			fPeak = defaultDevice.AudioMeterInformation.MasterPeakValue * 100;
			
			iPeak = (int)fPeak;
			// All three bars get the same value; only the bar of the slot that is playing is
			// visible.
			this.pbVUMeterI.Value = iPeak;
			this.pbVUMeterV.Value = iPeak;
			this.pbVUMeterS.Value = iPeak;
		}

        /// <summary>
        /// Clicking the visible meter while its slot is playing runs the stop branch of that slot's
        /// playback handler.
        /// </summary>
        void PbVUMeterIMouseClick(object sender, MouseEventArgs e)
        {
           BtnAnsageWiedergabeClick(sender, e);
        }
        
        void PbVUMeterVClick(object sender, EventArgs e)
        {
            BtnAufbauWiedergabeClick(sender, e);
        }
        
        void PbVUMeterSClick(object sender, EventArgs e)
        {
           BtnStoerungWiedergabeClick(sender, e);
        }

		/// <summary>
		/// Disposing components also disposes the timers and the serial port, because
		/// InitializeComponent created them with this container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the events. Recording buttons start disabled, meters and the
		/// transfer group start hidden, the countdown timer ticks every 1000 ms, and the meter
		/// timer starts enabled at 10 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResources = new System.ComponentModel.ComponentResourceManager(typeof(RecorderForm));
			this.groupBoxAnsagetext = new System.Windows.Forms.GroupBox();
			this.pbVUMeterI = new System.Windows.Forms.ProgressBar();
			this.btnAnsageUpload = new System.Windows.Forms.Button();
			this.btnAnsageWiedergabe = new System.Windows.Forms.Button();
			this.btnAnsageAufnahme = new System.Windows.Forms.Button();
			this.btnAnsageAufnahmeOeffnen = new System.Windows.Forms.Button();
			this.tbAnsageIdentifikation = new System.Windows.Forms.TextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.groupBoxUebertragung = new System.Windows.Forms.GroupBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnAnsageAufbauOeffnen = new System.Windows.Forms.Button();
			this.pbVUMeterV = new System.Windows.Forms.ProgressBar();
			this.btnAufbauUpload = new System.Windows.Forms.Button();
			this.btnAufbauWiedergabe = new System.Windows.Forms.Button();
			this.btnAufbauAufnahme = new System.Windows.Forms.Button();
			this.tbAnsageAufbau = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pbVUMeterS = new System.Windows.Forms.ProgressBar();
			this.btnStoerungUpload = new System.Windows.Forms.Button();
			this.btnStoerungWiedergabe = new System.Windows.Forms.Button();
			this.btnStoerungAufnahme = new System.Windows.Forms.Button();
			this.btnAnsageStoerungOeffnen = new System.Windows.Forms.Button();
			this.tbAnsageStoerung = new System.Windows.Forms.TextBox();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.serialPort = new System.IO.Ports.SerialPort(this.components);
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbAufnahmeFreischalten = new System.Windows.Forms.CheckBox();
			this.timerVUMeter = new System.Windows.Forms.Timer(this.components);
			this.groupBoxAnsagetext.SuspendLayout();
			this.groupBoxUebertragung.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxAnsagetext
			// 
			this.groupBoxAnsagetext.Controls.Add(this.pbVUMeterI);
			this.groupBoxAnsagetext.Controls.Add(this.btnAnsageUpload);
			this.groupBoxAnsagetext.Controls.Add(this.btnAnsageWiedergabe);
			this.groupBoxAnsagetext.Controls.Add(this.btnAnsageAufnahme);
			this.groupBoxAnsagetext.Controls.Add(this.btnAnsageAufnahmeOeffnen);
			this.groupBoxAnsagetext.Controls.Add(this.tbAnsageIdentifikation);
			this.groupBoxAnsagetext.Location = new System.Drawing.Point(12, 12);
			this.groupBoxAnsagetext.Name = "groupBoxAnsagetext";
			this.groupBoxAnsagetext.Size = new System.Drawing.Size(741, 75);
			this.groupBoxAnsagetext.TabIndex = 3;
			this.groupBoxAnsagetext.TabStop = false;
			this.groupBoxAnsagetext.Text = "Ansage Identifikation";
			// 
			// pbVUMeterI
			// 
			this.pbVUMeterI.Location = new System.Drawing.Point(588, 32);
			this.pbVUMeterI.Name = "pbVUMeterI";
			this.pbVUMeterI.Size = new System.Drawing.Size(30, 10);
			this.pbVUMeterI.Step = 1;
			this.pbVUMeterI.TabIndex = 2;
			this.pbVUMeterI.Visible = false;
			this.pbVUMeterI.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PbVUMeterIMouseClick);
			// 
			// btnAnsageUpload
			// 
			this.btnAnsageUpload.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAnsageUpload.Image")));
			this.btnAnsageUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageUpload.Location = new System.Drawing.Point(632, 19);
			this.btnAnsageUpload.Name = "btnAnsageUpload";
			this.btnAnsageUpload.Size = new System.Drawing.Size(100, 35);
			this.btnAnsageUpload.TabIndex = 9;
			this.btnAnsageUpload.Text = "Ansage übertragen...";
			this.btnAnsageUpload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAnsageUpload.UseVisualStyleBackColor = true;
			this.btnAnsageUpload.Click += new System.EventHandler(this.BtnAnsageUploadClick);
			// 
			// btnAnsageWiedergabe
			// 
			this.btnAnsageWiedergabe.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAnsageWiedergabe.Image")));
			this.btnAnsageWiedergabe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageWiedergabe.Location = new System.Drawing.Point(526, 19);
			this.btnAnsageWiedergabe.Name = "btnAnsageWiedergabe";
			this.btnAnsageWiedergabe.Size = new System.Drawing.Size(100, 35);
			this.btnAnsageWiedergabe.TabIndex = 8;
			this.btnAnsageWiedergabe.Text = "Wiedergabe";
			this.btnAnsageWiedergabe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAnsageWiedergabe.UseVisualStyleBackColor = true;
			this.btnAnsageWiedergabe.Click += new System.EventHandler(this.BtnAnsageWiedergabeClick);
			// 
			// btnAnsageAufnahme
			// 
			this.btnAnsageAufnahme.Enabled = false;
			this.btnAnsageAufnahme.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAnsageAufnahme.Image")));
			this.btnAnsageAufnahme.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageAufnahme.Location = new System.Drawing.Point(420, 19);
			this.btnAnsageAufnahme.Name = "btnAnsageAufnahme";
			this.btnAnsageAufnahme.Size = new System.Drawing.Size(100, 35);
			this.btnAnsageAufnahme.TabIndex = 6;
			this.btnAnsageAufnahme.Text = "Aufnahme";
			this.btnAnsageAufnahme.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAnsageAufnahme.UseVisualStyleBackColor = true;
			this.btnAnsageAufnahme.Click += new System.EventHandler(this.BtnAnsageAufnahmeClick);
			// 
			// btnAnsageAufnahmeOeffnen
			// 
			this.btnAnsageAufnahmeOeffnen.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAnsageAufnahmeOeffnen.Image")));
			this.btnAnsageAufnahmeOeffnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageAufnahmeOeffnen.Location = new System.Drawing.Point(314, 19);
			this.btnAnsageAufnahmeOeffnen.Name = "btnAnsageAufnahmeOeffnen";
			this.btnAnsageAufnahmeOeffnen.Size = new System.Drawing.Size(100, 35);
			this.btnAnsageAufnahmeOeffnen.TabIndex = 4;
			this.btnAnsageAufnahmeOeffnen.Text = "Ansage wählen...";
			this.btnAnsageAufnahmeOeffnen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageAufnahmeOeffnen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAnsageAufnahmeOeffnen.UseVisualStyleBackColor = true;
			this.btnAnsageAufnahmeOeffnen.Click += new System.EventHandler(this.BtnAnsageAufnahmeOeffnenClick);
			// 
			// tbAnsageIdentifikation
			// 
			this.tbAnsageIdentifikation.Location = new System.Drawing.Point(6, 27);
			this.tbAnsageIdentifikation.Name = "tbAnsageIdentifikation";
			this.tbAnsageIdentifikation.Size = new System.Drawing.Size(302, 20);
			this.tbAnsageIdentifikation.TabIndex = 3;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(155, 24);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(576, 36);
			this.progressBar.Step = 5;
			this.progressBar.TabIndex = 4;
			// 
			// groupBoxUebertragung
			// 
			this.groupBoxUebertragung.Controls.Add(this.lblStatus);
			this.groupBoxUebertragung.Controls.Add(this.progressBar);
			this.groupBoxUebertragung.Location = new System.Drawing.Point(13, 381);
			this.groupBoxUebertragung.Name = "groupBoxUebertragung";
			this.groupBoxUebertragung.Size = new System.Drawing.Size(740, 79);
			this.groupBoxUebertragung.TabIndex = 5;
			this.groupBoxUebertragung.TabStop = false;
			this.groupBoxUebertragung.Text = "Dateiübertragung";
			this.groupBoxUebertragung.Visible = false;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(7, 36);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(142, 23);
			this.lblStatus.TabIndex = 5;
			this.lblStatus.Text = "lblStatus";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnAnsageAufbauOeffnen);
			this.groupBox1.Controls.Add(this.pbVUMeterV);
			this.groupBox1.Controls.Add(this.btnAufbauUpload);
			this.groupBox1.Controls.Add(this.btnAufbauWiedergabe);
			this.groupBox1.Controls.Add(this.btnAufbauAufnahme);
			this.groupBox1.Controls.Add(this.tbAnsageAufbau);
			this.groupBox1.Location = new System.Drawing.Point(12, 93);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(741, 75);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ansage Verbindungsaufbau";
			// 
			// btnAnsageAufbauOeffnen
			// 
			this.btnAnsageAufbauOeffnen.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAnsageAufbauOeffnen.Image")));
			this.btnAnsageAufbauOeffnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageAufbauOeffnen.Location = new System.Drawing.Point(314, 19);
			this.btnAnsageAufbauOeffnen.Name = "btnAnsageAufbauOeffnen";
			this.btnAnsageAufbauOeffnen.Size = new System.Drawing.Size(100, 35);
			this.btnAnsageAufbauOeffnen.TabIndex = 11;
			this.btnAnsageAufbauOeffnen.Text = "Ansage wählen...";
			this.btnAnsageAufbauOeffnen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageAufbauOeffnen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAnsageAufbauOeffnen.UseVisualStyleBackColor = true;
			this.btnAnsageAufbauOeffnen.Click += new System.EventHandler(this.BtnAnsageAufbauOeffnenClick);
			// 
			// pbVUMeterV
			// 
			this.pbVUMeterV.Location = new System.Drawing.Point(588, 32);
			this.pbVUMeterV.Name = "pbVUMeterV";
			this.pbVUMeterV.Size = new System.Drawing.Size(30, 10);
			this.pbVUMeterV.Step = 1;
			this.pbVUMeterV.TabIndex = 10;
			this.pbVUMeterV.Visible = false;
			this.pbVUMeterV.Click += new System.EventHandler(this.PbVUMeterVClick);
			// 
			// btnAufbauUpload
			// 
			this.btnAufbauUpload.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAufbauUpload.Image")));
			this.btnAufbauUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAufbauUpload.Location = new System.Drawing.Point(632, 19);
			this.btnAufbauUpload.Name = "btnAufbauUpload";
			this.btnAufbauUpload.Size = new System.Drawing.Size(100, 35);
			this.btnAufbauUpload.TabIndex = 9;
			this.btnAufbauUpload.Text = "Ansage übertragen...";
			this.btnAufbauUpload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAufbauUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAufbauUpload.UseVisualStyleBackColor = true;
			this.btnAufbauUpload.Click += new System.EventHandler(this.BtnAufbauUploadClick);
			// 
			// btnAufbauWiedergabe
			// 
			this.btnAufbauWiedergabe.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAufbauWiedergabe.Image")));
			this.btnAufbauWiedergabe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAufbauWiedergabe.Location = new System.Drawing.Point(526, 19);
			this.btnAufbauWiedergabe.Name = "btnAufbauWiedergabe";
			this.btnAufbauWiedergabe.Size = new System.Drawing.Size(100, 35);
			this.btnAufbauWiedergabe.TabIndex = 8;
			this.btnAufbauWiedergabe.Text = "Wiedergabe";
			this.btnAufbauWiedergabe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAufbauWiedergabe.UseVisualStyleBackColor = true;
			this.btnAufbauWiedergabe.Click += new System.EventHandler(this.BtnAufbauWiedergabeClick);
			// 
			// btnAufbauAufnahme
			// 
			this.btnAufbauAufnahme.Enabled = false;
			this.btnAufbauAufnahme.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAufbauAufnahme.Image")));
			this.btnAufbauAufnahme.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAufbauAufnahme.Location = new System.Drawing.Point(420, 19);
			this.btnAufbauAufnahme.Name = "btnAufbauAufnahme";
			this.btnAufbauAufnahme.Size = new System.Drawing.Size(100, 35);
			this.btnAufbauAufnahme.TabIndex = 6;
			this.btnAufbauAufnahme.Text = "Aufnahme";
			this.btnAufbauAufnahme.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAufbauAufnahme.UseVisualStyleBackColor = true;
			this.btnAufbauAufnahme.Click += new System.EventHandler(this.BtnAufbauAufnahmeClick);
			// 
			// tbAnsageAufbau
			// 
			this.tbAnsageAufbau.Location = new System.Drawing.Point(6, 27);
			this.tbAnsageAufbau.Name = "tbAnsageAufbau";
			this.tbAnsageAufbau.Size = new System.Drawing.Size(302, 20);
			this.tbAnsageAufbau.TabIndex = 3;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.pbVUMeterS);
			this.groupBox2.Controls.Add(this.btnStoerungUpload);
			this.groupBox2.Controls.Add(this.btnStoerungWiedergabe);
			this.groupBox2.Controls.Add(this.btnStoerungAufnahme);
			this.groupBox2.Controls.Add(this.btnAnsageStoerungOeffnen);
			this.groupBox2.Controls.Add(this.tbAnsageStoerung);
			this.groupBox2.Location = new System.Drawing.Point(11, 174);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(742, 75);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Ansage Störung";
			// 
			// pbVUMeterS
			// 
			this.pbVUMeterS.Location = new System.Drawing.Point(589, 32);
			this.pbVUMeterS.Name = "pbVUMeterS";
			this.pbVUMeterS.Size = new System.Drawing.Size(30, 10);
			this.pbVUMeterS.Step = 1;
			this.pbVUMeterS.TabIndex = 10;
			this.pbVUMeterS.Visible = false;
			this.pbVUMeterS.Click += new System.EventHandler(this.PbVUMeterSClick);
			// 
			// btnStoerungUpload
			// 
			this.btnStoerungUpload.Image = ((System.Drawing.Image)(componentResources.GetObject("btnStoerungUpload.Image")));
			this.btnStoerungUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStoerungUpload.Location = new System.Drawing.Point(634, 19);
			this.btnStoerungUpload.Name = "btnStoerungUpload";
			this.btnStoerungUpload.Size = new System.Drawing.Size(100, 35);
			this.btnStoerungUpload.TabIndex = 9;
			this.btnStoerungUpload.Text = "Ansage übertragen...";
			this.btnStoerungUpload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStoerungUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnStoerungUpload.UseVisualStyleBackColor = true;
			this.btnStoerungUpload.Click += new System.EventHandler(this.BtnStoerungUploadClick);
			// 
			// btnStoerungWiedergabe
			// 
			this.btnStoerungWiedergabe.Image = ((System.Drawing.Image)(componentResources.GetObject("btnStoerungWiedergabe.Image")));
			this.btnStoerungWiedergabe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStoerungWiedergabe.Location = new System.Drawing.Point(527, 19);
			this.btnStoerungWiedergabe.Name = "btnStoerungWiedergabe";
			this.btnStoerungWiedergabe.Size = new System.Drawing.Size(100, 35);
			this.btnStoerungWiedergabe.TabIndex = 8;
			this.btnStoerungWiedergabe.Text = "Wiedergabe";
			this.btnStoerungWiedergabe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnStoerungWiedergabe.UseVisualStyleBackColor = true;
			this.btnStoerungWiedergabe.Click += new System.EventHandler(this.BtnStoerungWiedergabeClick);
			// 
			// btnStoerungAufnahme
			// 
			this.btnStoerungAufnahme.Enabled = false;
			this.btnStoerungAufnahme.Image = ((System.Drawing.Image)(componentResources.GetObject("btnStoerungAufnahme.Image")));
			this.btnStoerungAufnahme.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStoerungAufnahme.Location = new System.Drawing.Point(420, 19);
			this.btnStoerungAufnahme.Name = "btnStoerungAufnahme";
			this.btnStoerungAufnahme.Size = new System.Drawing.Size(100, 35);
			this.btnStoerungAufnahme.TabIndex = 6;
			this.btnStoerungAufnahme.Text = "Aufnahme";
			this.btnStoerungAufnahme.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnStoerungAufnahme.UseVisualStyleBackColor = true;
			this.btnStoerungAufnahme.Click += new System.EventHandler(this.BtnStoerungAufnahmeClick);
			// 
			// btnAnsageStoerungOeffnen
			// 
			this.btnAnsageStoerungOeffnen.Image = ((System.Drawing.Image)(componentResources.GetObject("btnAnsageStoerungOeffnen.Image")));
			this.btnAnsageStoerungOeffnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageStoerungOeffnen.Location = new System.Drawing.Point(314, 19);
			this.btnAnsageStoerungOeffnen.Name = "btnAnsageStoerungOeffnen";
			this.btnAnsageStoerungOeffnen.Size = new System.Drawing.Size(100, 35);
			this.btnAnsageStoerungOeffnen.TabIndex = 4;
			this.btnAnsageStoerungOeffnen.Text = "Ansage wählen...";
			this.btnAnsageStoerungOeffnen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAnsageStoerungOeffnen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAnsageStoerungOeffnen.UseVisualStyleBackColor = true;
			this.btnAnsageStoerungOeffnen.Click += new System.EventHandler(this.BtnAnsageStoerungOeffnenClick);
			// 
			// tbAnsageStoerung
			// 
			this.tbAnsageStoerung.Location = new System.Drawing.Point(6, 27);
			this.tbAnsageStoerung.Name = "tbAnsageStoerung";
			this.tbAnsageStoerung.Size = new System.Drawing.Size(302, 20);
			this.tbAnsageStoerung.TabIndex = 3;
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.TimerTick);
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorkerDoWork);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BackgroundWorkerProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorkerRunWorkerCompleted);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.cbAufnahmeFreischalten);
			this.groupBox3.Location = new System.Drawing.Point(11, 255);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(742, 120);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(6, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(713, 46);
			this.label1.TabIndex = 1;
			this.label1.Text = "Achtung:\r\nEine bestehende Ansage wird ohne Warnung überschrieben!";
			// 
			// cbAufnahmeFreischalten
			// 
			this.cbAufnahmeFreischalten.Location = new System.Drawing.Point(9, 19);
			this.cbAufnahmeFreischalten.Name = "cbAufnahmeFreischalten";
			this.cbAufnahmeFreischalten.Size = new System.Drawing.Size(192, 24);
			this.cbAufnahmeFreischalten.TabIndex = 0;
			this.cbAufnahmeFreischalten.Text = "Aufnahmefunktion freischalten";
			this.cbAufnahmeFreischalten.UseVisualStyleBackColor = true;
			this.cbAufnahmeFreischalten.CheckedChanged += new System.EventHandler(this.CbAufnahmeFreischaltenCheckedChanged);
			// 
			// timerVUMeter
			// 
			this.timerVUMeter.Enabled = true;
			this.timerVUMeter.Interval = 10;
			this.timerVUMeter.Tick += new System.EventHandler(this.TimerVUMeterTick);
			// 
			// RecorderForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(770, 472);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxUebertragung);
			this.Controls.Add(this.groupBoxAnsagetext);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(componentResources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecorderForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ansagetexte";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RecorderFormFormClosed);
			this.groupBoxAnsagetext.ResumeLayout(false);
			this.groupBoxAnsagetext.PerformLayout();
			this.groupBoxUebertragung.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
