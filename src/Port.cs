/*
 * Wraps one serial port for a delimiter-based exchange with a device, logging each control key
 * sent and each read result to log.txt when logging is on. A caller constructs it with a port
 * name, calls Open, alternates writes with reads that stop at a delimiter, and finally calls
 * Close. Reads never throw; on failure they return an empty string and set ReadError, which
 * nothing here clears.
 */
using System.IO.Ports;
using System;
using System.Windows.Forms;

namespace PRS
{
    public class Port
    {
        private SerialPort port;
        /// <summary>
        /// Because this field is static, every Port writes through the ErrorLog made by the most
        /// recent constructor call.
        /// </summary>
        private static ErrorLog errorLog;
        public bool ReadError;

        public Port(string portName, bool LogEnable)
        {
            errorLog = new ErrorLog("log.txt");
            errorLog.Enabled = LogEnable;
            port = new SerialPort();
            port.PortName = portName;
            // The default is two seconds, which ReadTimeout(int) can change; the ReadTo calls
            // below depend on it to return when no delimiter arrives.
            port.ReadTimeout = 2000;
            ReadError = false;
        }

        public bool Open()
        {
            // The log is opened before the port so either outcome can be recorded; the result
            // reports the port's actual state rather than whether an exception occurred.
            errorLog.Open();
            try
            {
                port.Open();
                errorLog.Log("Serieller Port " + port.PortName + " erfolgreich geöffnet");
            }
            catch
            {
                errorLog.Log("Serieller Port " + port.PortName + " konnte nicht geöffnet werden");
                MessageBox.Show("Die serielle Schnittstelle " + port.PortName + " konnte nicht geöffnet werden.", "PRS Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return port.IsOpen;
        }

        public void ReadTimeout(int ReadTimeout)
        {
            port.ReadTimeout = ReadTimeout;
        }

        public void Write(string String)
        {
            // Each write discards both buffers first, so stale bytes are not read as the reply to
            // this write and any unread earlier reply is lost.
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write(String);
        }

        /// <summary>
        /// This blocks until a character arrives or the timeout expires; unlike the ReadTo methods,
        /// exceptions reach the caller and ReadError is not set.
        /// </summary>
        public int ReadChar()
        {
            return (port.ReadChar());
        }

        public int BytesToRead()
        {
            return (port.BytesToRead);
        }

        public void ESC()
        {
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write("\u001B");
            errorLog.Log("ESC");
        }

        public void PLUS()
        {
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write("+");
            errorLog.Log("PLUS");
        }

        public void MINUS()
        {
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write("-");
            errorLog.Log("MINUS");
        }

        public void ENTER()
        {
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write("\r");
            errorLog.Log("ENTER");
        }

        public void STX()
        {
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write("\u0002");
            errorLog.Log("STX");
        }

        public void ETX()
        {
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write("\u0003");
            errorLog.Log("ETX");
        }

        public string ReadToDC1()
        {
            string retString = "";
            string dbgMessage = "ReadToDC1: ";
            try
            {
                // Returns the text before the DC1 character and consumes the delimiter without
                // including it. On a timeout or any other exception the result is empty, so only
                // ReadError tells an empty reply from a failure.
                retString = port.ReadTo("\u0011");
                dbgMessage += "\"" + retString + "\"";
            }
            catch
            {
                ReadError = true;
                dbgMessage += "TIMEOUT!";
            }
            errorLog.Log(dbgMessage);
            return (retString);
        }

        public string ReadToCR()
        {
            string retString = "";
            string dbgMessage = "ReadToCR: ";
            try
            {
                retString = port.ReadTo("\r");
                dbgMessage += "\"" + retString + "\"";
            }
            catch
            {
                ReadError = true;
                dbgMessage += "TIMEOUT!";
            }
            errorLog.Log(dbgMessage);
            return (retString);
        }

        public string ReadToString(string ToString)
        {
            string retString = "";
            string dbgMessage = "ReadToString: ";
            try
            {
                // The same pattern with a delimiter chosen by the caller, which may be longer than
                // one character.
                retString = port.ReadTo(ToString);
                dbgMessage += "\"" + retString + "\"";
            }
            catch
            {
                ReadError = true;
                dbgMessage += "TIMEOUT!";
            }
            errorLog.Log(dbgMessage);
            return (retString);
        }

        public void WriteString(string String)
        {
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            // Unlike Write, this logs the text before sending it.
            errorLog.Log("WriteString: " + String);
            port.Write(String);
        }

        public void Close()
        {
            // An unopened port is not closed, but the log entry and the log close happen either
            // way.
            if (port.IsOpen)
            {
                port.Close();
            }
            errorLog.Log("Port geschlossen");
            errorLog.Close();
        }
    }
}
