/*
 * Edits a KWSettings object through a tree of setting nodes on a full-height dialog. Each editable
 * leaf carries a Tag string that is both the switch key and the label prefix. On Load every leaf's
 * text is rebuilt as Tag plus current value, and each Enter on a leaf toggles a flag or steps a
 * number in _settings and rewrites only that leaf. Closing passes the AutoConnect flag and the
 * program's module path to CommonFunctions.createShortcut, and ReturnSett hands the edited
 * settings back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace HF_Wedge
{
	public sealed class GeneralSettings : Form
	{
		
		/// <summary>
		/// Settings being edited; every change from the key handler is written into this object,
		/// and ReturnSett returns this same reference.
		/// </summary>
		readonly KWSettings _settings;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Display");
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Scan Result:");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Scan Result Time:");
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Scan Indicator:");
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Mess. transfer to Buff. Delay:");
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Sound");
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Bad Scan Beep:");
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Good Scan Beep:");
			System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Connection Setting");
			System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("AutoConnect:");
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			//
			// menuItem1
			//
			this.menuItem1.Text = "Close";
			this.menuItem1.Click += new System.EventHandler(this.MenuItem1Click);
			//
			// label1
			//
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(238, 20);
			this.label1.Text = "press \"ENTER\" to modify property";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// treeView1
			//
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.treeView1.Location = new System.Drawing.Point(0, 34);
			this.treeView1.Name = "treeView1";
			treeNode1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			treeNode2.Tag = "Scan Result:";
			treeNode2.Text = "Scan Result:";
			treeNode3.Tag = "Scan Result Time:";
			treeNode3.Text = "Scan Result Time:";
			treeNode4.Tag = "Scan Indicator:";
			treeNode4.Text = "Scan Indicator:";
			treeNode5.Tag = "Delay Before Sending:";
			treeNode5.Text = "Mess. transfer to Buff. Delay:";
			treeNode1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
									treeNode2,
									treeNode3,
									treeNode4,
									treeNode5});
			treeNode1.Text = "Display";
			treeNode6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			treeNode7.Tag = "Bad Scan Beep:";
			treeNode7.Text = "Bad Scan Beep:";
			treeNode8.Tag = "Good Scan Beep:";
			treeNode8.Text = "Good Scan Beep:";
			treeNode6.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
									treeNode7,
									treeNode8});
			treeNode6.Text = "Sound";
			treeNode9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			treeNode10.Tag = "AutomaticallyConnect:";
			treeNode10.Text = "AutoConnect:";
			treeNode9.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
									treeNode10});
			treeNode9.Text = "Connection Setting";
			this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
									treeNode1,
									treeNode6,
									treeNode9});
			this.treeView1.Size = new System.Drawing.Size(238, 237);
			this.treeView1.TabIndex = 1;
			this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeView1KeyDown);
			//
			// GeneralSettings
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(238, 271);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.treeView1);
			this.Menu = this.mainMenu1;
			this.Name = "GeneralSettings";
			this.Text = "General Settings";
			this.Load += new System.EventHandler(this.GeneralSettingsLoad);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GeneralSettingsClosing);
			this.ResumeLayout(false);
		}

		public GeneralSettings( KWSettings kwsett)
		{
			InitializeComponent();
			// When Device.IsWM is false the main menu, and with it the Close item, is disposed
			// right after being built.
			if(Device.IsWM==false)
			{
				mainMenu1.Dispose();
			}
			// Stretches the form to the primary screen's working-area height; the width stays as
			// the designer set it.
			Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
			
			_settings=kwsett;
			// Expands the groups so every leaf can be selected without first opening its group.
			treeView1.ExpandAll();
		}

		public KWSettings ReturnSett ()
		{			
			return _settings;
		}
		
		void TreeView1KeyDown(object sender, KeyEventArgs e)
		{
			// Group nodes have no Tag, so Enter on them does nothing.
			if (treeView1.SelectedNode.Tag!=null && e.KeyCode==Keys.Enter)
			{
				switch(((string)treeView1.SelectedNode.Tag))
				{
						// Steps the delay by 100 ms up to 500, then wraps to 100: 300 becomes 400,
						// and 500 or more becomes 100.
						case "Delay Before Sending:":
							if(_settings.DisplaySetting.DelayBeforeSending<500)
							{
								_settings.DisplaySetting.DelayBeforeSending=_settings.DisplaySetting.DelayBeforeSending+100;
							}
							else
							{
								_settings.DisplaySetting.DelayBeforeSending=100;
							}
							// The label is rebuilt from the Tag, not the old text, so this node
							// reads e.g. "Delay Before Sending:400 (ms)" instead of its designer
							// caption.
							treeView1.SelectedNode.Text=
								treeView1.SelectedNode.Tag	+
								_settings.DisplaySetting.DelayBeforeSending.ToString(System.Globalization.CultureInfo.InvariantCulture)	+
								" (ms)";
							break;
						
							
						case "Scan Result:":
							_settings.DisplaySetting.ScanResult=!(_settings.DisplaySetting.ScanResult);
							// Booleans show as TRUE or FALSE after ToUpper, giving e.g. "Scan
							// Result:TRUE"; the other toggles below follow the same pattern.
							treeView1.SelectedNode.Text=
								treeView1.SelectedNode.Tag	+
								_settings.DisplaySetting.ScanResult.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						case "Scan Result Time:":
							// Steps by 200 ms up to 2000, then wraps to 200: 1800 becomes 2000,
							// and 2000 becomes 200.
							if(_settings.DisplaySetting.ScanResultTime < 2000)
							{
								_settings.DisplaySetting.ScanResultTime=_settings.DisplaySetting.ScanResultTime + 200;
							}
							else
							{
								_settings.DisplaySetting.ScanResultTime=200;
							}
							treeView1.SelectedNode.Text=
								treeView1.SelectedNode.Tag	+
								_settings.DisplaySetting.ScanResultTime.ToString(System.Globalization.CultureInfo.InvariantCulture)	+
								" (ms)";
							break;
								
						case "Scan Indicator:":
							_settings.DisplaySetting.ScanIndicator=!(_settings.DisplaySetting.ScanIndicator);
							treeView1.SelectedNode.Text=
								treeView1.SelectedNode.Tag	+
								_settings.DisplaySetting.ScanIndicator.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						case "Bad Scan Beep:":
							_settings.SoundSetting.BadScanBeep=!(_settings.SoundSetting.BadScanBeep);
							treeView1.SelectedNode.Text=
								treeView1.SelectedNode.Tag	+
								_settings.SoundSetting.BadScanBeep.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						case "Good Scan Beep:":
							_settings.SoundSetting.GoodScanBeep=!(_settings.SoundSetting.GoodScanBeep);
							treeView1.SelectedNode.Text=
								treeView1.SelectedNode.Tag	+
								_settings.SoundSetting.GoodScanBeep.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						// The Tag differs from the caption, so once loaded or edited the node
						// reads "AutomaticallyConnect:" plus the value.
						case "AutomaticallyConnect:":
							_settings.AutoConnect=!(_settings.AutoConnect);
							treeView1.SelectedNode.Text=
								treeView1.SelectedNode.Tag	+
								_settings.AutoConnect.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
				}
			}
		}

		/// <summary>
		/// Walks the top-level groups and their direct children, writing each leaf's text in the
		/// same Tag-plus-value format the key handler uses, so both agree.
		/// </summary>
		void GeneralSettingsLoad(object sender, EventArgs e)
		{
			for(int i=0; i<treeView1.Nodes.Count;i++)
			{
				foreach(TreeNode node in treeView1.Nodes[i].Nodes)
				{
					// A child with no Tag ends the whole fill, leaving every later node with its
					// designer text.
					if (node.Tag==null){return;}
					switch (((string)node.Tag))
					{
						case "Delay Before Sending:":
							node.Text=
								node.Tag	+
								_settings.DisplaySetting.DelayBeforeSending.ToString(System.Globalization.CultureInfo.InvariantCulture) +
								" (ms)";
							break;
							
						case "Scan Result:":
							node.Text=
								node.Tag	+
								_settings.DisplaySetting.ScanResult.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						case "Scan Result Time:":
							node.Text=
								node.Tag	+
								_settings.DisplaySetting.ScanResultTime.ToString(System.Globalization.CultureInfo.InvariantCulture) +
								" (ms)";
							break;
								
						case "Scan Indicator:":
								node.Text=
								node.Tag	+
								_settings.DisplaySetting.ScanIndicator.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						case "Bad Scan Beep:":
							node.Text=
								node.Tag	+
								_settings.SoundSetting.BadScanBeep.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						case "Good Scan Beep:":
							node.Text=
								node.Tag	+
								_settings.SoundSetting.GoodScanBeep.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
							
						case "AutomaticallyConnect:":
							node.Text=
								node.Tag	+
								_settings.AutoConnect.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
							break;
					} 
				}
			}
		}
				
		void MenuItem1Click(object sender, EventArgs e)
		{
			Close();
		}
		
		void GeneralSettingsClosing(object sender, CancelEventArgs e)
		{
            var path = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			
			// Runs on every close, whether from the menu item or otherwise; both branches just
			// pass the AutoConnect value through.
			if(_settings.AutoConnect)
			{
                PsionRFIDDemo.CommonFunctions.createShortcut(true, path );
			}
			else
			{
                PsionRFIDDemo.CommonFunctions.createShortcut(false, path);
			}
		}

        private IContainer components;
        private MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private TreeView treeView1;
        private MenuItem menuItem1;
    }
}
