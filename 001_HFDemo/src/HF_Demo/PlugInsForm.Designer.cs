namespace HF_Demo
{
    partial class PlugInsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Label _lbPlugIns;
        private System.Windows.Forms.ListView lv_plugIns;
        private System.Windows.Forms.ColumnHeader col_plugin;
        private System.Windows.Forms.ColumnHeader col_Version;
        private System.Windows.Forms.Button bt_Launch;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this._lbPlugIns = new System.Windows.Forms.Label();
            this.lv_plugIns = new System.Windows.Forms.ListView();
            this.col_plugin = new System.Windows.Forms.ColumnHeader();
            this.col_Version = new System.Windows.Forms.ColumnHeader();
            this.bt_Launch = new System.Windows.Forms.Button();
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
            // _lbPlugIns
            // 
            this._lbPlugIns.Location = new System.Drawing.Point(3, 159);
            this._lbPlugIns.Name = "_lbPlugIns";
            this._lbPlugIns.Size = new System.Drawing.Size(232, 39);
            this._lbPlugIns.Text = "label1";
            this._lbPlugIns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lv_plugIns
            // 
            this.lv_plugIns.Columns.Add(this.col_plugin);
            this.lv_plugIns.Columns.Add(this.col_Version);
            this.lv_plugIns.FullRowSelect = true;
            this.lv_plugIns.Location = new System.Drawing.Point(3, 31);
            this.lv_plugIns.Name = "lv_plugIns";
            this.lv_plugIns.Size = new System.Drawing.Size(232, 125);
            this.lv_plugIns.TabIndex = 3;
            this.lv_plugIns.View = System.Windows.Forms.View.Details;
            // 
            // col_plugin
            // 
            this.col_plugin.Text = "Plug-In";
            this.col_plugin.Width = 147;
            // 
            // col_Version
            // 
            this.col_Version.Text = "Version";
            this.col_Version.Width = 80;
            // 
            // bt_Launch
            // 
            this.bt_Launch.Location = new System.Drawing.Point(54, 201);
            this.bt_Launch.Name = "bt_Launch";
            this.bt_Launch.Size = new System.Drawing.Size(135, 50);
            this.bt_Launch.TabIndex = 5;
            this.bt_Launch.Text = "LAUNCH";
            this.bt_Launch.Click += new System.EventHandler(this.BtLaunchClick);
            // 
            // PlugInsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(238, 271);
            this.Controls.Add(this._lbPlugIns);
            this.Controls.Add(this.lv_plugIns);
            this.Controls.Add(this.bt_Launch);
            this.Menu = this.mainMenu1;
            this.Name = "PlugInsForm";
            this.Text = "Plug-Ins";
            this.Load += new System.EventHandler(this.PlugInsFormLoad);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
