/*
 * Shows an about screen with three tabs: application name and version, reader firmware, and RFID
 * module and driver version. The constructor fills the reader and driver labels from its firmware
 * argument and RFIDDriverHelpers, and the Load handler fills the application labels from the
 * executing assembly. The save button later reads these same label texts and appends them to a
 * text file the user chooses, so it reflects whatever both steps have written.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;

#endregion

namespace HF_Wedge
{
    public sealed class AboutForm : Form
    {
        private System.ComponentModel.IContainer components;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AboutForm class.
        /// </summary>
        public AboutForm(string FWVersion)
        {
            //
            // Required for Win Form Designer support
            //
            InitializeComponent();

            // This must run after InitializeComponent, because that is where mainMenu1 is created;
            // when Device.IsWM is false, the menu holding the Close item is disposed straight
            // away.
            if (Device.IsWM == false)
            {
                mainMenu1.Dispose();
            }
            // Display the the form on the Entire Screen
            Height = Screen.PrimaryScreen.WorkingArea.Height;

            // C# string concatenation treats a null FWVersion as empty, giving just "Firmware
            // Vers.: ".
            lbl_rdrFirmwInfo.Text = "Firmware Vers.: " + FWVersion;

            //Display the Read Module IC type
            lbl_Module.Text = "Module: " + RFIDDriverHelpers.GetRFIDModuleReference();
            
            //Display the RFID Driver version
            lbl_DriverVersion.Text = "Driver Vers.: " + RFIDDriverHelpers.GetRFIDDriverVersion();
        }

        #endregion Constructors

        #region Destructors

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not from finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Destructors

        #region Event Handlers

        /// <summary>
        /// Called when the form loads
        /// </summary>
        private void AboutFormLoad(object sender, System.EventArgs e)
        {
            lbl_vers.Text = "Version: " +
              Assembly.GetExecutingAssembly().GetName().Version.Major.ToString(System.Globalization.CultureInfo.InvariantCulture)
              + "." +
              Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Replaces the designer text "HF Wedge" with the assembly name once the form loads.
            lbl_AppName.Text = Assembly.GetExecutingAssembly().GetName().Name;
        }

        /// <summary>
        /// Close the form.
        /// </summary>
        private void MenuItem1Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #endregion Event Handlers

        #region Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.psionLogo = new System.Windows.Forms.PictureBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbpg_SoftInfo = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_year = new System.Windows.Forms.Label();
            this.lbl_vers = new System.Windows.Forms.Label();
            this.lbl_AppName = new System.Windows.Forms.Label();
            this.tbpg_rdrInfos = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbl_rdrFirmwInfo = new System.Windows.Forms.Label();
            this.lbl_rdrName = new System.Windows.Forms.Label();
            this.tbpg_drvInfo = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lbl_Module = new System.Windows.Forms.Label();
            this.lbl_DriverVersion = new System.Windows.Forms.Label();
            this.lbl_DriverName = new System.Windows.Forms.Label();
            this.bt_save = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tbpg_SoftInfo.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tbpg_rdrInfos.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tbpg_drvInfo.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem);
            // 
            // menuItem
            // 
            this.menuItem.Text = "Close";
            this.menuItem.Click += new System.EventHandler(this.MenuItem1Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.psionLogo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(238, 63);
            // 
            // psionLogo
            // 
            this.psionLogo.Image = ((System.Drawing.Image)(resources.GetObject("psionLogo.Image")));
            this.psionLogo.Location = new System.Drawing.Point(103, 16);
            this.psionLogo.Name = "psionLogo";
            this.psionLogo.Size = new System.Drawing.Size(132, 29);
            this.psionLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbpg_SoftInfo);
            this.tabControl1.Controls.Add(this.tbpg_rdrInfos);
            this.tabControl1.Controls.Add(this.tbpg_drvInfo);
            this.tabControl1.Location = new System.Drawing.Point(0, 63);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(238, 161);
            this.tabControl1.TabIndex = 3;
            // 
            // tbpg_SoftInfo
            // 
            this.tbpg_SoftInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbpg_SoftInfo.Controls.Add(this.panel1);
            this.tbpg_SoftInfo.Location = new System.Drawing.Point(4, 25);
            this.tbpg_SoftInfo.Name = "tbpg_SoftInfo";
            this.tbpg_SoftInfo.Size = new System.Drawing.Size(230, 132);
            this.tbpg_SoftInfo.Text = "Soft. Info";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Controls.Add(this.lbl_year);
            this.panel1.Controls.Add(this.lbl_vers);
            this.panel1.Controls.Add(this.lbl_AppName);
            this.panel1.Location = new System.Drawing.Point(-4, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 64);
            // 
            // lbl_year
            // 
            this.lbl_year.Location = new System.Drawing.Point(52, 43);
            this.lbl_year.Name = "lbl_year";
            this.lbl_year.Size = new System.Drawing.Size(100, 18);
            this.lbl_year.Text = "2012-2014";
            // 
            // lbl_vers
            // 
            this.lbl_vers.Location = new System.Drawing.Point(52, 26);
            this.lbl_vers.Name = "lbl_vers";
            this.lbl_vers.Size = new System.Drawing.Size(100, 20);
            this.lbl_vers.Text = "v1.0";
            // 
            // lbl_AppName
            // 
            this.lbl_AppName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl_AppName.Location = new System.Drawing.Point(35, 6);
            this.lbl_AppName.Name = "lbl_AppName";
            this.lbl_AppName.Size = new System.Drawing.Size(170, 20);
            this.lbl_AppName.Text = "HF Wedge";
            // 
            // tbpg_rdrInfos
            // 
            this.tbpg_rdrInfos.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbpg_rdrInfos.Controls.Add(this.panel4);
            this.tbpg_rdrInfos.Location = new System.Drawing.Point(4, 25);
            this.tbpg_rdrInfos.Name = "tbpg_rdrInfos";
            this.tbpg_rdrInfos.Size = new System.Drawing.Size(230, 132);
            this.tbpg_rdrInfos.Text = "Reader Info";
            // 
            // panel4
            // 
            this.panel4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel4.BackColor = System.Drawing.Color.Gainsboro;
            this.panel4.Controls.Add(this.lbl_rdrFirmwInfo);
            this.panel4.Controls.Add(this.lbl_rdrName);
            this.panel4.Location = new System.Drawing.Point(-4, 26);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(238, 63);
            // 
            // lbl_rdrFirmwInfo
            // 
            this.lbl_rdrFirmwInfo.Location = new System.Drawing.Point(27, 26);
            this.lbl_rdrFirmwInfo.Name = "lbl_rdrFirmwInfo";
            this.lbl_rdrFirmwInfo.Size = new System.Drawing.Size(211, 25);
            // 
            // lbl_rdrName
            // 
            this.lbl_rdrName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl_rdrName.Location = new System.Drawing.Point(27, 6);
            this.lbl_rdrName.Name = "lbl_rdrName";
            this.lbl_rdrName.Size = new System.Drawing.Size(125, 20);
            this.lbl_rdrName.Text = "HF Reader";
            this.lbl_rdrName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbpg_drvInfo
            // 
            this.tbpg_drvInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbpg_drvInfo.Controls.Add(this.panel3);
            this.tbpg_drvInfo.Location = new System.Drawing.Point(4, 25);
            this.tbpg_drvInfo.Name = "tbpg_drvInfo";
            this.tbpg_drvInfo.Size = new System.Drawing.Size(230, 132);
            this.tbpg_drvInfo.Text = "Driver Infos";
            // 
            // panel3
            // 
            this.panel3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Controls.Add(this.lbl_Module);
            this.panel3.Controls.Add(this.lbl_DriverVersion);
            this.panel3.Controls.Add(this.lbl_DriverName);
            this.panel3.Location = new System.Drawing.Point(-4, 26);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 64);
            // 
            // lbl_Module
            // 
            this.lbl_Module.Location = new System.Drawing.Point(58, 22);
            this.lbl_Module.Name = "lbl_Module";
            this.lbl_Module.Size = new System.Drawing.Size(173, 16);
            this.lbl_Module.Text = "Module: ";
            // 
            // lbl_DriverVersion
            // 
            this.lbl_DriverVersion.Location = new System.Drawing.Point(58, 40);
            this.lbl_DriverVersion.Name = "lbl_DriverVersion";
            this.lbl_DriverVersion.Size = new System.Drawing.Size(173, 16);
            this.lbl_DriverVersion.Text = "Driver version: ";
            // 
            // lbl_DriverName
            // 
            this.lbl_DriverName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl_DriverName.Location = new System.Drawing.Point(51, 4);
            this.lbl_DriverName.Name = "lbl_DriverName";
            this.lbl_DriverName.Size = new System.Drawing.Size(187, 20);
            this.lbl_DriverName.Text = "RFID driver";
            // 
            // bt_save
            // 
            this.bt_save.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.bt_save.Location = new System.Drawing.Point(163, 230);
            this.bt_save.Name = "bt_save";
            this.bt_save.Size = new System.Drawing.Size(72, 32);
            this.bt_save.TabIndex = 12;
            this.bt_save.Text = "SAVE";
            this.bt_save.Click += new System.EventHandler(this.BtSaveClick);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "RFIDWedgeProperties";
            this.saveFileDialog1.Filter = "Text File (*.txt)|*.txt";
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(238, 271);
            this.Controls.Add(this.bt_save);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel2);
            this.Menu = this.mainMenu1;
            this.Name = "AboutForm";
            this.Text = "About";
            this.Load += new System.EventHandler(this.AboutFormLoad);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tbpg_SoftInfo.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tbpg_rdrInfos.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tbpg_drvInfo.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel2;
        internal System.Windows.Forms.PictureBox psionLogo;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbpg_SoftInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_year;
        private System.Windows.Forms.Label lbl_vers;
        private System.Windows.Forms.Label lbl_AppName;
        private System.Windows.Forms.TabPage tbpg_rdrInfos;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbl_rdrFirmwInfo;
        private System.Windows.Forms.Label lbl_rdrName;
        private System.Windows.Forms.TabPage tbpg_drvInfo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lbl_DriverVersion;
        private System.Windows.Forms.Label lbl_DriverName;
        private System.Windows.Forms.MenuItem menuItem;
        private System.Windows.Forms.Label lbl_Module;
        /// <summary>
        /// Its click handler, BtSaveClick, appends the info labels to a file.
        /// </summary>
        private System.Windows.Forms.Button bt_save;
        /// <summary>
        /// The dialog proposes "RFIDWedgeProperties" and only lists .txt files.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        #endregion Methods

        #region Fields

        /// <summary>
        /// Holds the writer only for the duration of one save; each click assigns a new one.
        /// </summary>
        StreamWriter _rdFileStream;

        private void BtSaveClick(object sender, EventArgs e)
        {
            // If the dialog is cancelled nothing is written. The try/catch covers only the
            // confirmed branch.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                try
                {
                    // The dialog's name already carries the extension. The second argument opens
                    // the file in append mode, so each save adds a new block after earlier ones
                    // instead of replacing them; the writer is closed even when a write fails.
                    using (_rdFileStream = new StreamWriter(saveFileDialog1.FileName, true))
                    {
                        _rdFileStream.Flush();
                        // The current time, in current-culture format, opens each appended block
                        // so repeated saves can be told apart.
                        _rdFileStream.Write(System.DateTime.Now);
                        _rdFileStream.WriteLine();
                        // The written lines are the label texts set by the constructor and the
                        // Load handler. The static header labels and the year label are not saved.
                        _rdFileStream.WriteLine("** DEMO APPLICATION INFO");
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
                        // The using block then disposes the writer that was already closed here;
                        // disposing a closed StreamWriter has no further effect.
                        _rdFileStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while opening or writing the file is reported as a message box
                    // with the exception text.
                    MessageBox.Show(ex.Message);
                }
        }
        #endregion Fields
    }
}
