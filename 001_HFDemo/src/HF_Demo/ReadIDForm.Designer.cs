namespace HF_Demo
{
    partial class ReadIDForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_TagFound;
        private System.Windows.Forms.Label lbl_SumDistTagRd;
        private System.Windows.Forms.Timer InventoryTimer;
        private System.Windows.Forms.Timer soundTimer;
        private System.Windows.Forms.Label lbl_SumTagRead;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_rdSpd;
        private System.Windows.Forms.Button bt_clr;
        private System.Windows.Forms.ListView LstVTagRead;
        private System.Windows.Forms.ColumnHeader col_tag_id;
        private System.Windows.Forms.ColumnHeader col_readCount;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button bt_read;
        private System.Windows.Forms.Button bt_save;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.CheckBox checkBoxTagType;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_TagFound = new System.Windows.Forms.Label();
            this.lbl_SumDistTagRd = new System.Windows.Forms.Label();
            this.InventoryTimer = new System.Windows.Forms.Timer();
            this.soundTimer = new System.Windows.Forms.Timer();
            this.lbl_SumTagRead = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_rdSpd = new System.Windows.Forms.Label();
            this.bt_clr = new System.Windows.Forms.Button();
            this.LstVTagRead = new System.Windows.Forms.ListView();
            this.col_tag_id = new System.Windows.Forms.ColumnHeader();
            this.col_readCount = new System.Windows.Forms.ColumnHeader();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.bt_read = new System.Windows.Forms.Button();
            this.bt_save = new System.Windows.Forms.Button();
            this.checkBoxTagType = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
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
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.BackColor = System.Drawing.Color.Snow;
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(10, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 20);
            this.label2.Text = "Distinct Tags ";
            // 
            // lbl_TagFound
            // 
            this.lbl_TagFound.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_TagFound.ForeColor = System.Drawing.Color.Lime;
            this.lbl_TagFound.Location = new System.Drawing.Point(0, 60);
            this.lbl_TagFound.Name = "lbl_TagFound";
            this.lbl_TagFound.Size = new System.Drawing.Size(238, 14);
            this.lbl_TagFound.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbl_SumDistTagRd
            // 
            this.lbl_SumDistTagRd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lbl_SumDistTagRd.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lbl_SumDistTagRd.Location = new System.Drawing.Point(0, 1);
            this.lbl_SumDistTagRd.Name = "lbl_SumDistTagRd";
            this.lbl_SumDistTagRd.Size = new System.Drawing.Size(113, 35);
            this.lbl_SumDistTagRd.Text = "0";
            this.lbl_SumDistTagRd.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InventoryTimer
            // 
            this.InventoryTimer.Interval = 1;
            this.InventoryTimer.Tick += new System.EventHandler(this.InventoryTimerTick);
            // 
            // soundTimer
            // 
            this.soundTimer.Interval = 135;
            this.soundTimer.Tick += new System.EventHandler(this.SoundTimerTick);
            // 
            // lbl_SumTagRead
            // 
            this.lbl_SumTagRead.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lbl_SumTagRead.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lbl_SumTagRead.Location = new System.Drawing.Point(117, 1);
            this.lbl_SumTagRead.Name = "lbl_SumTagRead";
            this.lbl_SumTagRead.Size = new System.Drawing.Size(119, 35);
            this.lbl_SumTagRead.Text = "0";
            this.lbl_SumTagRead.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label3.BackColor = System.Drawing.Color.Snow;
            this.label3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(142, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 20);
            this.label3.Text = "Tags Read";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Snow;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lbl_SumTagRead);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lbl_SumDistTagRd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 216);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 55);
            // 
            // lbl_rdSpd
            // 
            this.lbl_rdSpd.Location = new System.Drawing.Point(0, 75);
            this.lbl_rdSpd.Name = "lbl_rdSpd";
            this.lbl_rdSpd.Size = new System.Drawing.Size(238, 14);
            this.lbl_rdSpd.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // bt_clr
            // 
            this.bt_clr.BackColor = System.Drawing.Color.Snow;
            this.bt_clr.ForeColor = System.Drawing.Color.Black;
            this.bt_clr.Location = new System.Drawing.Point(163, 5);
            this.bt_clr.Name = "bt_clr";
            this.bt_clr.Size = new System.Drawing.Size(72, 32);
            this.bt_clr.TabIndex = 14;
            this.bt_clr.Text = "CLEAR";
            this.bt_clr.Click += new System.EventHandler(this.BtClrClick);
            // 
            // LstVTagRead
            // 
            this.LstVTagRead.BackColor = System.Drawing.SystemColors.HighlightText;
            this.LstVTagRead.Columns.Add(this.col_tag_id);
            this.LstVTagRead.Columns.Add(this.col_readCount);
            this.LstVTagRead.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LstVTagRead.FullRowSelect = true;
            this.LstVTagRead.Location = new System.Drawing.Point(7, 93);
            this.LstVTagRead.Name = "LstVTagRead";
            this.LstVTagRead.Size = new System.Drawing.Size(225, 120);
            this.LstVTagRead.TabIndex = 15;
            this.LstVTagRead.View = System.Windows.Forms.View.Details;
            this.LstVTagRead.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LstVTagReadColumnClick);
            // 
            // col_tag_id
            // 
            this.col_tag_id.Text = "TAG ID";
            this.col_tag_id.Width = 153;
            // 
            // col_readCount
            // 
            this.col_readCount.Text = "Count";
            this.col_readCount.Width = 50;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "CSV File (*.csv)|*.csv|Text File (*.txt)|*.txt";
            // 
            // bt_read
            // 
            this.bt_read.BackColor = System.Drawing.Color.Gainsboro;
            this.bt_read.Location = new System.Drawing.Point(8, 5);
            this.bt_read.Name = "bt_read";
            this.bt_read.Size = new System.Drawing.Size(72, 32);
            this.bt_read.TabIndex = 13;
            this.bt_read.Text = "READ";
            this.bt_read.Click += new System.EventHandler(this.BtReadClick);
            // 
            // bt_save
            // 
            this.bt_save.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.bt_save.Location = new System.Drawing.Point(85, 5);
            this.bt_save.Name = "bt_save";
            this.bt_save.Size = new System.Drawing.Size(72, 32);
            this.bt_save.TabIndex = 11;
            this.bt_save.Text = "SAVE";
            this.bt_save.Click += new System.EventHandler(this.BtSaveClick);
            // 
            // checkBoxTagType
            // 
            this.checkBoxTagType.BackColor = System.Drawing.Color.Gainsboro;
            this.checkBoxTagType.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.checkBoxTagType.Location = new System.Drawing.Point(7, 37);
            this.checkBoxTagType.Name = "checkBoxTagType";
            this.checkBoxTagType.Size = new System.Drawing.Size(225, 20);
            this.checkBoxTagType.TabIndex = 16;
            this.checkBoxTagType.Text = "Display tag type";
            // 
            // ReadIDForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(238, 271);
            this.Controls.Add(this.checkBoxTagType);
            this.Controls.Add(this.lbl_TagFound);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbl_rdSpd);
            this.Controls.Add(this.bt_clr);
            this.Controls.Add(this.LstVTagRead);
            this.Controls.Add(this.bt_read);
            this.Controls.Add(this.bt_save);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "ReadIDForm";
            this.Text = "Read ID";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ReadIDFormClosing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
