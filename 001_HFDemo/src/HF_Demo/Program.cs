/*
 * Startup gate and launcher for the HF demo. It stops when the device OEM string lacks an expected
 * marker or when either the wedge or a second demo instance already holds its name. It then
 * enables the RFID driver, opens the serial reader and confirms the reader answers with a version.
 * The same reader instance goes through a modal SettingsForm and then to MainForm.
 */
#region Using directives

using System;
using System.Windows.Forms;

using Psion;
using Psion.RFID;
using PsionRFIDDemo.ExecManager;

#endregion

namespace HF_Demo
{
	/// <summary>
	/// HF application entry class.
	/// </summary>
	static class Program
	{
		[MTAThread]
		static void Main()
		{
            // Check the OEMInfo in case the user installed the CAB file of the EU Wap2 (not compatible WAP4)
            string oemInfo = Device.OEMInfo;
            if (oemInfo.IndexOf("7528") == -1)
            {
                MessageBox.Show(string.Format("This device is not a WAP4. It will not be able to start this demo. " +
                                "Please check and get the good installer. Current device is {0}", oemInfo));
                return;
            }

            // Check if any other Application instance is running.
            string appInstanceName = "HF Keyboard Wedge";
            // This manager is only a probe: it is disposed right after the check, so the demo does
            // not keep the wedge name claimed.
            using (AppExecutionManager wedgeExecManager = new AppExecutionManager(appInstanceName))
            {
                if (wedgeExecManager.IsFirstInstance == false)
                {
                    MessageBox.Show(appInstanceName + " is running, you should close it before to start the HF Demo",
                                    "Reminder", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button1);

                    return;
                }
            }

            appInstanceName = "HF Demo";
			// This using block encloses Application.Run, so the demo name stays claimed until
			// MainForm closes, and later launches see IsFirstInstance false.
			using (AppExecutionManager demoExecManager = new AppExecutionManager(appInstanceName))
            {
                // Check that another instance has not been launch
                if (demoExecManager.IsFirstInstance == false)
                {
                    // There is already an instance, exits
                    MessageBox.Show(appInstanceName + " already running", "Reminder",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button1);

                    return;
                }
                
                // Example on how to display your RFID driver version & good installation
                RFIDDriver rfidDriver = new RFIDDriver();

                Psion.RFID.HF.Reader rdr;
                string version;
                try
                {
                    if (!rfidDriver.IsInstalled)
                        throw new Exception("Please install the RFID driver CAB file before to execute the demo");
                    
                    rfidDriver.Enable();
                    System.Threading.Thread.Sleep(250);
                                    
                    rdr = new Psion.RFID.HF.SerialReader();
                    string port = string.Empty;
                    // Ports below 10 use the short name, for example 5 gives "COM5". Higher
                    // numbers need the device-namespace form, for example 12 gives
                    // "$device\COM12".
                    if (rfidDriver.ComPort < 10)
                        port = "COM" + rfidDriver.ComPort;
                    else
                        port = "$device\\COM" + rfidDriver.ComPort;
                    
                    ((Psion.RFID.HF.SerialReader)rdr).Open(port, 115200);
                    
                    version = rdr.GetVersion();
                    
                    // An empty reply counts as failure, so MainForm is never started with a reader
                    // that did not answer.
                    if (version.Length == 0)
                        throw new Exception("Communication error");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }


                // Starting at null lets the finally block dispose only a form that was actually
                // built. Any exception from construction or the dialog ends startup before
                // MainForm runs.
                SettingsForm settingsForm = null;
                try
                {
                    settingsForm = new SettingsForm(rdr);
                    settingsForm.ShowDialog();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                finally
                {
                    if (settingsForm != null)
                        settingsForm.Dispose();
                }

                // Run the application.
                Application.Run(new MainForm(rdr));
            }
		}
	}
}
