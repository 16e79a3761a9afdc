#region Using directives

using System;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Psion;

#endregion

namespace HF_Demo
{
	/// <summary>
	/// About screen showing application, reader and driver information.
	/// </summary>
	public sealed partial class AboutForm : Form
	{
		/// <summary>
		/// Kept as a field but only used inside BtSaveClick; each save opens a fresh writer.
		/// </summary>
		private StreamWriter _rdFileStream;
		
		/// <summary>
		/// Initialisation for the AboutForm
		/// </summary>
		/// <param name="reader">HF reader</param>
		public AboutForm(Psion.RFID.HF.Reader reader)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			
			// On non Windows Mobile devices the Close menu is disposed, so the form is closed by
			// other means there.
			if (!Device.IsWM)
			{
				mainMenu1.Dispose();
			}
			
			
			// Stretch to the full working area so the form fits the device screen; AutoScroll
			// covers content below.
			Height = Screen.PrimaryScreen.WorkingArea.Height;
			
			lbl_rdrFirmwInfo.Text = "Firmware Vers.: " + reader.GetVersion();
			
			lbl_Module.Text = "Module: " + RFIDDriverHelpers.GetRFIDModuleReference();
			lbl_DriverVersion.Text = "Driver Vers.: " + RFIDDriverHelpers.GetRFIDDriverVersion();
		}

		void AboutFormLoad(object sender, EventArgs e)
		{
			string vers;
			vers = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString(CultureInfo.InvariantCulture) + "." +
				Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString(CultureInfo.InvariantCulture);
		  	lbl_vers.Text = "Version: " + vers;
		  	lbl_AppName.Text = Assembly.GetExecutingAssembly().GetName().Name;
		}

		void MenuItem1Click(object sender, EventArgs e)
		{
			Close();
		}

		void BtSaveClick(object sender, EventArgs e)
		{
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The dialog's name already carries the extension; true appends to an
					// existing file so repeated saves accumulate. The writer is closed even
					// when a write fails.
					using (_rdFileStream = new StreamWriter(saveFileDialog1.FileName, true))
					{
						_rdFileStream.Flush();
						_rdFileStream.Write(DateTime.Now);
						_rdFileStream.WriteLine();
						_rdFileStream.WriteLine("** DEMO APPLICATION INFO");
						// The file content comes from the label texts, so it matches what the screen
						// shows.
						_rdFileStream.Write(lbl_AppName.Text);
						_rdFileStream.WriteLine();
						_rdFileStream.Write(lbl_vers.Text);
						_rdFileStream.WriteLine();
						_rdFileStream.WriteLine("** READER INFO");
						_rdFileStream.Write(lbl_rdrFirmwInfo.Text);
						_rdFileStream.WriteLine();
						_rdFileStream.WriteLine("** RFID DRIVER INFO");
						_rdFileStream.Write(lbl_Module.Text);
						_rdFileStream.WriteLine();
						_rdFileStream.Write(lbl_DriverVersion.Text);
						_rdFileStream.WriteLine();
						_rdFileStream.Flush();
						_rdFileStream.Close();
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}
	}
}
