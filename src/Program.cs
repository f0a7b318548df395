using System;
using System.Windows.Forms;

namespace PRS
{
    static class Program
    {
        /// <summary>
        /// The argument -log turns on Port's log in log.txt.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool logEnable = Array.IndexOf(args, "-log") >= 0;
            Application.EnableVisualStyles();
            Application.Run(new MainForm(logEnable));
        }
    }
}
