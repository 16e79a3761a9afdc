namespace HF_Wedge
{
    partial class AddEditProfile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_Rmv = new System.Windows.Forms.Button();
            this.bt_EditAction = new System.Windows.Forms.Button();
            this.lbl_Actions = new System.Windows.Forms.Label();
            this.lbl_TrigBut = new System.Windows.Forms.Label();
            this.bt_AddAction = new System.Windows.Forms.Button();
            this.bt_Ok = new System.Windows.Forms.Button();
            this.col_RdType = new System.Windows.Forms.ColumnHeader();
            this.lbl_ProfileName = new System.Windows.Forms.Label();
            this.col_Prefix = new System.Windows.Forms.ColumnHeader();
            this.col_Suffix = new System.Windows.Forms.ColumnHeader();
            this.listView1 = new System.Windows.Forms.ListView();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.comboBoxProfileName = new System.Windows.Forms.ComboBox();
            this.cbBox_TrigButt = new System.Windows.Forms.ComboBox();
            this.cb_barcodeOption = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_exit
            // 
            this.bt_exit.BackColor = System.Drawing.Color.Snow;
            this.bt_exit.Location = new System.Drawing.Point(131, 229);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 40);
            this.bt_exit.TabIndex = 24;
            this.bt_exit.Text = "Cancel";
            this.bt_exit.Click += new System.EventHandler(this.BtExitClick);
            // 
            // bt_Rmv
            // 
            this.bt_Rmv.BackColor = System.Drawing.Color.Snow;
            this.bt_Rmv.Location = new System.Drawing.Point(3, 194);
            this.bt_Rmv.Name = "bt_Rmv";
            this.bt_Rmv.Size = new System.Drawing.Size(72, 25);
            this.bt_Rmv.TabIndex = 23;
            this.bt_Rmv.Text = "Rmv Action";
            this.bt_Rmv.Click += new System.EventHandler(this.BtRmvClick);
            // 
            // bt_EditAction
            // 
            this.bt_EditAction.BackColor = System.Drawing.Color.Snow;
            this.bt_EditAction.Location = new System.Drawing.Point(3, 167);
            this.bt_EditAction.Name = "bt_EditAction";
            this.bt_EditAction.Size = new System.Drawing.Size(72, 25);
            this.bt_EditAction.TabIndex = 22;
            this.bt_EditAction.Text = "Edit Action";
            this.bt_EditAction.Click += new System.EventHandler(this.BtEditActionClick);
            // 
            // lbl_Actions
            // 
            this.lbl_Actions.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl_Actions.Location = new System.Drawing.Point(3, 121);
            this.lbl_Actions.Name = "lbl_Actions";
            this.lbl_Actions.Size = new System.Drawing.Size(231, 27);
            this.lbl_Actions.Text = "Actions:";
            // 
            // lbl_TrigBut
            // 
            this.lbl_TrigBut.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl_TrigBut.Location = new System.Drawing.Point(3, 36);
            this.lbl_TrigBut.Name = "lbl_TrigBut";
            this.lbl_TrigBut.Size = new System.Drawing.Size(234, 20);
            this.lbl_TrigBut.Text = "RFID Trigger:";
            // 
            // bt_AddAction
            // 
            this.bt_AddAction.BackColor = System.Drawing.Color.Snow;
            this.bt_AddAction.Location = new System.Drawing.Point(3, 140);
            this.bt_AddAction.Name = "bt_AddAction";
            this.bt_AddAction.Size = new System.Drawing.Size(72, 25);
            this.bt_AddAction.TabIndex = 19;
            this.bt_AddAction.Text = "Add Action";
            this.bt_AddAction.Click += new System.EventHandler(this.BtAddActionClick);
            // 
            // bt_Ok
            // 
            this.bt_Ok.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.bt_Ok.Location = new System.Drawing.Point(31, 229);
            this.bt_Ok.Name = "bt_Ok";
            this.bt_Ok.Size = new System.Drawing.Size(72, 40);
            this.bt_Ok.TabIndex = 18;
            this.bt_Ok.Text = "OK";
            this.bt_Ok.Click += new System.EventHandler(this.BtOkClick);
            // 
            // col_RdType
            // 
            this.col_RdType.Text = "Rd Type";
            this.col_RdType.Width = 70;
            // 
            // lbl_ProfileName
            // 
            this.lbl_ProfileName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl_ProfileName.Location = new System.Drawing.Point(3, 6);
            this.lbl_ProfileName.Name = "lbl_ProfileName";
            this.lbl_ProfileName.Size = new System.Drawing.Size(100, 20);
            this.lbl_ProfileName.Text = "Profile Name:";
            // 
            // col_Prefix
            // 
            this.col_Prefix.Text = "Prefx";
            this.col_Prefix.Width = 40;
            // 
            // col_Suffix
            // 
            this.col_Suffix.Text = "Sffx";
            this.col_Suffix.Width = 40;
            // 
            // listView1
            // 
            this.listView1.Columns.Add(this.col_RdType);
            this.listView1.Columns.Add(this.col_Prefix);
            this.listView1.Columns.Add(this.col_Suffix);
            this.listView1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(81, 140);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(154, 83);
            this.listView1.TabIndex = 17;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // comboBoxProfileName
            // 
            this.comboBoxProfileName.Items.Add("RFID");
            this.comboBoxProfileName.Items.Add("RFID2");
            this.comboBoxProfileName.Items.Add("RFID3");
            this.comboBoxProfileName.Location = new System.Drawing.Point(114, 6);
            this.comboBoxProfileName.Name = "comboBoxProfileName";
            this.comboBoxProfileName.Size = new System.Drawing.Size(120, 23);
            this.comboBoxProfileName.TabIndex = 29;
            this.comboBoxProfileName.SelectedIndexChanged += new System.EventHandler(this.comboBoxProfileName_SelectedIndexChanged);
            // 
            // cbBox_TrigButt
            // 
            this.cbBox_TrigButt.Items.Add("L. Side Scan");
            this.cbBox_TrigButt.Items.Add("R. Side Scan");
            this.cbBox_TrigButt.Items.Add("Left Scan");
            this.cbBox_TrigButt.Items.Add("Right Scan");
            this.cbBox_TrigButt.Location = new System.Drawing.Point(114, 59);
            this.cbBox_TrigButt.Name = "cbBox_TrigButt";
            this.cbBox_TrigButt.Size = new System.Drawing.Size(120, 23);
            this.cbBox_TrigButt.TabIndex = 87;
            this.cbBox_TrigButt.SelectedIndexChanged += new System.EventHandler(this.cbBox_TrigButt_SelectedIndexChanged);
            // 
            // cb_barcodeOption
            // 
            this.cb_barcodeOption.Enabled = false;
            this.cb_barcodeOption.Items.Add("RFID only");
            this.cb_barcodeOption.Items.Add("RFID+Barcode");
            this.cb_barcodeOption.Location = new System.Drawing.Point(114, 85);
            this.cb_barcodeOption.Name = "cb_barcodeOption";
            this.cb_barcodeOption.Size = new System.Drawing.Size(120, 23);
            this.cb_barcodeOption.TabIndex = 99;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(4, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 20);
            this.label2.Text = "Trigger button:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 20);
            this.label1.Text = "Barcode support:";
            // 
            // AddEditProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cb_barcodeOption);
            this.Controls.Add(this.cbBox_TrigButt);
            this.Controls.Add(this.comboBoxProfileName);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_Rmv);
            this.Controls.Add(this.bt_EditAction);
            this.Controls.Add(this.lbl_TrigBut);
            this.Controls.Add(this.bt_AddAction);
            this.Controls.Add(this.bt_Ok);
            this.Controls.Add(this.lbl_ProfileName);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.lbl_Actions);
            this.Name = "AddEditProfile";
            this.Text = "Add/Edit Profile";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_Rmv;
        private System.Windows.Forms.Button bt_EditAction;
        private System.Windows.Forms.Label lbl_Actions;
        private System.Windows.Forms.Label lbl_TrigBut;
        private System.Windows.Forms.Button bt_AddAction;
        private System.Windows.Forms.Button bt_Ok;
        private System.Windows.Forms.ColumnHeader col_RdType;
        private System.Windows.Forms.Label lbl_ProfileName;
        private System.Windows.Forms.ColumnHeader col_Prefix;
        private System.Windows.Forms.ColumnHeader col_Suffix;
        private System.Windows.Forms.ListView listView1;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.ComboBox comboBoxProfileName;
        private System.Windows.Forms.ComboBox cbBox_TrigButt;
        private System.Windows.Forms.ComboBox cb_barcodeOption;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
