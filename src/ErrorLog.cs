/*
 * Appends timestamped lines to a text file, but only while logging is enabled and the writer is
 * open. Callers set Enabled, then Open, then Log as often as needed, then Close; with Enabled
 * false every call does nothing.
 */
using System;
using System.IO;

namespace PRS
{
    public class ErrorLog
    {
        private bool enabled;
        private string fileName;
        public TextWriter w;

        public ErrorLog(string filename)
        {
            this.w = null;
            this.fileName = filename;
        }

        public bool Enabled
        {
            set
            {
                this.enabled = value;
            }
        }

        public void Open()
        {
            if (this.enabled && (this.w == null))
            {
                this.w = File.AppendText(this.fileName);
            }
        }

        public void Close()
        {
            if (this.enabled && (this.w != null))
            {
                this.w.Close();
                this.w = null;
            }
        }

        public void Log(string logMessage)
        {
            if (this.enabled && (this.w != null))
            {
                // Each entry starts with the time and then the date, and Flush writes it to disk
                // at once so entries persist even if Close is never reached.
                this.w.Write("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                this.w.WriteLine(": {0}", logMessage);
                this.w.Flush();
            }
        }
    }
}
