/*
 * Gives the tests two tools. Ui runs form code on one long-lived STA thread and records and closes
 * every modal dialog. Device starts stubs/device.py under python3 for a mode and port path, and
 * stops it on Dispose. Test parallelization is turned off, so one test at a time uses Ui's shared
 * list and queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRS.Tests
{
    /// <summary>
    /// Runs form code on one thread of its own, as the program's UI thread (Mono's
    /// WindowsFormsSynchronizationContext posts to the first one); every modal dialog that opens
    /// meanwhile, message boxes among them, is recorded by its text and closed.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Shared by all tests: Run clears it before each action, and the closer adds to it from
        /// the UI thread.
        /// </summary>
        public static readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// Run queues actions here and the UI thread carries them out in order. It is never
        /// completed, so that thread waits for work as long as the process lives.
        /// </summary>
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // The timer ticks only while this thread pumps messages, as a modal dialog does
                // inside an action. Each tick closes the modal forms it finds, which hands control
                // back to the code that showed them.
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal)
                        {
                            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            Dialogs.Add(text != null ? (string)text.GetValue(form) : form.Text);
                            form.Close();
                        }
                    }
                };
                closer.Start();
                foreach (Action action in Work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            Dialogs.Clear();
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // The exception is caught on the UI thread and handed over, so it never escapes
                // that thread and its loop keeps serving later tests.
                Work.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        public static void PumpUntil(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object owner, string field)
        {
            // Reads a private instance field by name; a missing name makes GetField return null
            // and so throws NullReferenceException.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }

    /// <summary>
    /// A device stand-in (stubs/device.py) on a pseudo terminal linked to a port name.
    /// </summary>
    sealed class Device : IDisposable
    {
        public static readonly string Root = FindRoot();
        private readonly Process process;
        public readonly string Port;

        public Device(string mode, string port, string options = "")
        {
            this.Port = port;
            this.process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "device.py") + "\" " + mode + " " + port + " " + options) { UseShellExecute = false });
            DateTime end = DateTime.Now.AddSeconds(10);
            // Waits up to 10 s for the port path to appear; if it doesn't, the constructor returns
            // anyway.
            while (!File.Exists(port) && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            // The kill command stops the script, then the process is awaited so it has exited
            // before Dispose returns.
            Process.Start("kill", this.process.Id.ToString()).WaitForExit();
            this.process.WaitForExit();
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder to the first one holding stubs/device.py.
            while (!File.Exists(Path.Combine(dir, "stubs", "device.py")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }
    }
}
