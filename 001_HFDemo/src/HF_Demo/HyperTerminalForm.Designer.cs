using System.Drawing;
using System.Windows.Forms;
namespace HF_Demo
{
    partial class HyperTerminalForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private Button bt_clear;
        private Button bt_Run;
        private TextBox txtbx_cmd;
        private TextBox txtbx_data;
        private Label label2;
        private Label lbl_cmd1;
        private ComboBox cbHistory;
        private Label label1;
        private ListView lstVw_Cnsl;
        private Panel panel1;
        private ColumnHeader columnHeader1;
        private CheckBox checkBoxClearBeforeSending;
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
            this.bt_clear = new System.Windows.Forms.Button();
            this.bt_Run = new System.Windows.Forms.Button();
            this.txtbx_cmd = new System.Windows.Forms.TextBox();
            this.txtbx_data = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_cmd1 = new System.Windows.Forms.Label();
            this.cbHistory = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lstVw_Cnsl = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxClearBeforeSending = new System.Windows.Forms.CheckBox();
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
            // bt_clear
            // 
            this.bt_clear.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bt_clear.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.bt_clear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.bt_clear.Location = new System.Drawing.Point(4, 122);
            this.bt_clear.Name = "bt_clear";
            this.bt_clear.Size = new System.Drawing.Size(118, 23);
            this.bt_clear.TabIndex = 2;
            this.bt_clear.Text = "CLEAR";
            this.bt_clear.Click += new System.EventHandler(this.BtClearClick);
            // 
            // bt_Run
            // 
            this.bt_Run.BackColor = System.Drawing.Color.Silver;
            this.bt_Run.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.bt_Run.Location = new System.Drawing.Point(128, 102);
            this.bt_Run.Name = "bt_Run";
            this.bt_Run.Size = new System.Drawing.Size(106, 43);
            this.bt_Run.TabIndex = 3;
            this.bt_Run.Text = "SEND";
            this.bt_Run.Click += new System.EventHandler(this.BtRunClick);
            // 
            // txtbx_cmd
            // 
            this.txtbx_cmd.Location = new System.Drawing.Point(81, 7);
            this.txtbx_cmd.Name = "txtbx_cmd";
            this.txtbx_cmd.Size = new System.Drawing.Size(153, 21);
            this.txtbx_cmd.TabIndex = 4;
            this.txtbx_cmd.Text = "v";
            // 
            // txtbx_data
            // 
            this.txtbx_data.Location = new System.Drawing.Point(81, 33);
            this.txtbx_data.Multiline = true;
            this.txtbx_data.Name = "txtbx_data";
            this.txtbx_data.Size = new System.Drawing.Size(153, 37);
            this.txtbx_data.TabIndex = 5;
      
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(4, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 36);
            this.label2.Text = "Data (hex) :";
            // 
            // lbl_cmd1
            // 
            this.lbl_cmd1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl_cmd1.Location = new System.Drawing.Point(4, 7);
            this.lbl_cmd1.Name = "lbl_cmd1";
            this.lbl_cmd1.Size = new System.Drawing.Size(45, 20);
            this.lbl_cmd1.Text = "Cmd :";
            // 
            // cbHistory
            // 
            this.cbHistory.Location = new System.Drawing.Point(81, 76);
            this.cbHistory.Name = "cbHistory";
            this.cbHistory.Size = new System.Drawing.Size(153, 22);
            this.cbHistory.TabIndex = 20;
            this.cbHistory.SelectedIndexChanged += new System.EventHandler(this.CbHistorySelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "History:";
            // 
            // lstVw_Cnsl
            // 
            this.lstVw_Cnsl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstVw_Cnsl.Columns.Add(this.columnHeader1);
            this.lstVw_Cnsl.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lstVw_Cnsl.Location = new System.Drawing.Point(3, 3);
            this.lstVw_Cnsl.Name = "lstVw_Cnsl";
            this.lstVw_Cnsl.Size = new System.Drawing.Size(230, 117);
            this.lstVw_Cnsl.TabIndex = 23;
            this.lstVw_Cnsl.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 200;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.SteelBlue;
            this.panel1.Controls.Add(this.lstVw_Cnsl);
            this.panel1.Location = new System.Drawing.Point(1, 148);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 122);
            // 
            // checkBoxClearBeforeSending
            // 
            this.checkBoxClearBeforeSending.BackColor = System.Drawing.Color.Gainsboro;
            this.checkBoxClearBeforeSending.Checked = true;
            this.checkBoxClearBeforeSending.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxClearBeforeSending.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.checkBoxClearBeforeSending.Location = new System.Drawing.Point(4, 102);
            this.checkBoxClearBeforeSending.Name = "checkBoxClearBeforeSending";
            this.checkBoxClearBeforeSending.Size = new System.Drawing.Size(118, 23);
            this.checkBoxClearBeforeSending.TabIndex = 21;
            this.checkBoxClearBeforeSending.Text = "Clear before sending";
            // 
            // HyperTerminalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(238, 271);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bt_Run);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_cmd1);
            this.Controls.Add(this.cbHistory);
            this.Controls.Add(this.txtbx_data);
            this.Controls.Add(this.txtbx_cmd);
            this.Controls.Add(this.bt_clear);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxClearBeforeSending);
            this.Menu = this.mainMenu1;
            this.Name = "HyperTerminalForm";
            this.Text = "HyperTerminal";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
