namespace HF_Wedge {
	partial class MainWindow {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ListBox lstBx_err;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button bt_Connect;
		private System.Windows.Forms.PictureBox ReaderStatusImage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bt_profile;
		private System.Windows.Forms.Button bt_settings;
		private System.Windows.Forms.Button bt_about;
		internal System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Panel panelOptions;
		private System.Windows.Forms.Button bt_exit;

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.bt_Connect = new System.Windows.Forms.Button();
			this.ReaderStatusImage = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lstBx_err = new System.Windows.Forms.ListBox();
			this.bt_profile = new System.Windows.Forms.Button();
			this.bt_settings = new System.Windows.Forms.Button();
			this.bt_about = new System.Windows.Forms.Button();
			this.panelOptions = new System.Windows.Forms.Panel();
			this.bt_exit = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.panelOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.SteelBlue;
			this.panel2.Controls.Add(this.pictureBox2);
			this.panel2.Controls.Add(this.pictureBox1);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.bt_Connect);
			this.panel2.Controls.Add(this.ReaderStatusImage);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(240, 158);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(55, 3);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(132, 27);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(190, 66);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.SteelBlue;
			this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(23, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(198, 24);
			this.label2.Text = "Wedge Status:";
			// 
			// bt_Connect
			// 
			this.bt_Connect.BackColor = System.Drawing.Color.WhiteSmoke;
			this.bt_Connect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.bt_Connect.Location = new System.Drawing.Point(23, 101);
			this.bt_Connect.Name = "bt_Connect";
			this.bt_Connect.Size = new System.Drawing.Size(191, 46);
			this.bt_Connect.TabIndex = 4;
			this.bt_Connect.Text = "START SERVICE";
			this.bt_Connect.Click += new System.EventHandler(this.BtConnectClick);
			// 
			// ReaderStatusImage
			// 
			this.ReaderStatusImage.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
			this.ReaderStatusImage.Image = ((System.Drawing.Image)(resources.GetObject("ReaderStatusImage.Image")));
			this.ReaderStatusImage.Location = new System.Drawing.Point(190, 40);
			this.ReaderStatusImage.Name = "ReaderStatusImage";
			this.ReaderStatusImage.Size = new System.Drawing.Size(24, 24);
			this.ReaderStatusImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.SteelBlue;
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(23, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(199, 26);
			this.label1.Text = "Reader Status:";
			// 
			// lstBx_err
			// 
			this.lstBx_err.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lstBx_err.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
			this.lstBx_err.ForeColor = System.Drawing.Color.Red;
			this.lstBx_err.Location = new System.Drawing.Point(12, 6);
			this.lstBx_err.Name = "lstBx_err";
			this.lstBx_err.Size = new System.Drawing.Size(167, 79);
			this.lstBx_err.TabIndex = 0;
			this.lstBx_err.Visible = false;
			// 
			// bt_profile
			// 
			this.bt_profile.BackColor = System.Drawing.Color.WhiteSmoke;
			this.bt_profile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.bt_profile.Location = new System.Drawing.Point(12, 10);
			this.bt_profile.Name = "bt_profile";
			this.bt_profile.Size = new System.Drawing.Size(167, 27);
			this.bt_profile.TabIndex = 5;
			this.bt_profile.Text = "Profile Editor";
			this.bt_profile.Click += new System.EventHandler(this.BtProfileClick);
			// 
			// bt_settings
			// 
			this.bt_settings.BackColor = System.Drawing.Color.WhiteSmoke;
			this.bt_settings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.bt_settings.Location = new System.Drawing.Point(12, 43);
			this.bt_settings.Name = "bt_settings";
			this.bt_settings.Size = new System.Drawing.Size(167, 27);
			this.bt_settings.TabIndex = 6;
			this.bt_settings.Text = "Settings";
			this.bt_settings.Click += new System.EventHandler(this.BtSettingsClick);
			// 
			// bt_about
			// 
			this.bt_about.BackColor = System.Drawing.Color.WhiteSmoke;
			this.bt_about.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.bt_about.Location = new System.Drawing.Point(12, 76);
			this.bt_about.Name = "bt_about";
			this.bt_about.Size = new System.Drawing.Size(81, 27);
			this.bt_about.TabIndex = 7;
			this.bt_about.Text = "About";
			this.bt_about.Click += new System.EventHandler(this.BtAboutClick);
			// 
			// panelOptions
			// 
			this.panelOptions.BackColor = System.Drawing.Color.LightBlue;
			this.panelOptions.Controls.Add(this.bt_exit);
			this.panelOptions.Controls.Add(this.bt_about);
			this.panelOptions.Controls.Add(this.lstBx_err);
			this.panelOptions.Controls.Add(this.bt_settings);
			this.panelOptions.Controls.Add(this.bt_profile);
			this.panelOptions.Location = new System.Drawing.Point(23, 158);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Size = new System.Drawing.Size(191, 112);
			// 
			// bt_exit
			// 
			this.bt_exit.BackColor = System.Drawing.Color.WhiteSmoke;
			this.bt_exit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.bt_exit.Location = new System.Drawing.Point(98, 76);
			this.bt_exit.Name = "bt_exit";
			this.bt_exit.Size = new System.Drawing.Size(81, 27);
			this.bt_exit.TabIndex = 8;
			this.bt_exit.Text = "Exit";
			this.bt_exit.Click += new System.EventHandler(this.BtExitClick);
			// 
			// MainWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(240, 270);
			this.Controls.Add(this.panelOptions);
			this.Controls.Add(this.panel2);
			this.Menu = this.mainMenu1;
			this.Name = "MainWindow";
			this.Text = "HF Keyboard Wedge";
			this.Closed += new System.EventHandler(this.MainWindowClosed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindowClosing);
			this.panel2.ResumeLayout(false);
			this.panelOptions.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
