/*
 * Entry point that runs the wedge only on a matching device and only when neither the demo nor
 * another wedge copy is running. Each check uses a named AppExecutionManager. The wedge's manager
 * stays in scope for the whole message loop. Settings are loaded from the program's folder before
 * the main window is built.
 */
using HF_Wedge.Properties;
using PsionRFIDDemo.ExecManager;
using PsionRFIDDemo.Windows.Forms;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace HF_Wedge
{
    internal static class Program
    {
        [MTAThread]
        private static void Main()
        {
            string oemInfo = Device.OEMInfo;
            // The OEM string must contain "7528"; otherwise the only outcome is a message box,
            // after which Main returns.
            if (oemInfo.IndexOf("7528") == -1)
            {
                MessageBox.Show(string.Format("This device is not a WAP4. It will not be able to start this demo. Please check and get the good installer. Current device is {0}", oemInfo));
            }
            else
            {
                string strExecName = "HF Demo";
                // The demo's manager is created only to test IsFirstInstance and is disposed when
                // this block ends, before the wedge's own manager is created.
                using (AppExecutionManager demoManager = new AppExecutionManager(strExecName))
                {
                    if (!demoManager.IsFirstInstance)
                    {
                        MessageBox.Show(strExecName + " is running, you should close it before to start the HF Keyboard Wedge", "Reminder", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                strExecName = "HF Keyboard Wedge";
                // This using block encloses ApplicationEx.Run, so the manager is disposed only
                // after the message loop returns.
                using (AppExecutionManager wedgeManager = new AppExecutionManager(strExecName))
                {
                    if (wedgeManager.IsFirstInstance)
                    {
                        KWSettings kwSettings = new KWSettings {
                            AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName)
                        };
                        // The settings are passed by ref, so the call may change or replace the
                        // object whose AppPath was just set. Its bool result goes unchanged to the
                        // window constructor.
                        bool correct = MainWindow.DeSerializeKWSettings(ref kwSettings);
                        if (kwSettings.AutoConnect)
                        {
                            // With auto-connect the start is delayed by 10 seconds before the
                            // window is built.
                            Thread.Sleep(10000);
                        }
                        MainWindow w = new MainWindow(kwSettings, correct);
                        Cursor.Current = Cursors.Default;
                        if (kwSettings.AutoConnect)
                        {
                            // Auto-connect runs with the window hidden on a bare message loop;
                            // otherwise the window is shown on one, disposed on close.
                            w.Hide();
                            ApplicationEx.Run();
                        }
                        else
                        {
                            w.Show();
                            ApplicationEx.Run();
                            // Run returns only when the message loop ends, and the window is
                            // disposed after that.
                            w.Dispose();
                        }
                    }
                    else
                    {
                        MessageBox.Show(strExecName + " already running", "Reminder", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }
    }
}
