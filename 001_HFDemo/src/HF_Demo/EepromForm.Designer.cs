namespace HF_Demo
{
    partial class EepromForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.ComboBox comboBoxEepromElement;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Panel panelBits;
        private System.Windows.Forms.CheckBox checkBoxBit0;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkBoxBit1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBoxBit2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBoxBit3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxBit4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBoxBit5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxBit6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox checkBoxBit7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxDefaultValue;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button buttonReload;
        private System.Windows.Forms.Label labelRegisterValue;
        private System.Windows.Forms.MenuItem menuItem1;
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.comboBoxEepromElement = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.panelBits = new System.Windows.Forms.Panel();
            this.checkBoxBit0 = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBoxBit1 = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.checkBoxBit2 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBoxBit3 = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxBit4 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxBit5 = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxBit6 = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxBit7 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxDefaultValue = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.buttonReload = new System.Windows.Forms.Button();
            this.labelRegisterValue = new System.Windows.Forms.Label();
            this.panelBits.SuspendLayout();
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
            // comboBoxEepromElement
            // 
            this.comboBoxEepromElement.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.comboBoxEepromElement.Location = new System.Drawing.Point(3, 22);
            this.comboBoxEepromElement.Name = "comboBoxEepromElement";
            this.comboBoxEepromElement.Size = new System.Drawing.Size(234, 22);
            this.comboBoxEepromElement.TabIndex = 0;
            this.comboBoxEepromElement.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEepromElementSelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 20);
            this.label1.Text = "Eeprom Memory Organization";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(234, 20);
            this.label2.Text = "Value";
            // 
            // textBoxValue
            // 
            this.textBoxValue.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.textBoxValue.Location = new System.Drawing.Point(85, 48);
            this.textBoxValue.MaxLength = 2;
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(58, 29);
            this.textBoxValue.TabIndex = 4;
            this.textBoxValue.TextChanged += new System.EventHandler(this.TextBoxValueTextChanged);
            // 
            // buttonApply
            // 
            this.buttonApply.BackColor = System.Drawing.Color.Silver;
            this.buttonApply.Location = new System.Drawing.Point(159, 48);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(78, 31);
            this.buttonApply.TabIndex = 7;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.ButtonApplyClick);
            // 
            // panelBits
            // 
            this.panelBits.BackColor = System.Drawing.Color.Gainsboro;
            this.panelBits.Controls.Add(this.checkBoxBit0);
            this.panelBits.Controls.Add(this.label10);
            this.panelBits.Controls.Add(this.checkBoxBit1);
            this.panelBits.Controls.Add(this.label9);
            this.panelBits.Controls.Add(this.checkBoxBit2);
            this.panelBits.Controls.Add(this.label8);
            this.panelBits.Controls.Add(this.checkBoxBit3);
            this.panelBits.Controls.Add(this.label7);
            this.panelBits.Controls.Add(this.checkBoxBit4);
            this.panelBits.Controls.Add(this.label6);
            this.panelBits.Controls.Add(this.checkBoxBit5);
            this.panelBits.Controls.Add(this.label5);
            this.panelBits.Controls.Add(this.checkBoxBit6);
            this.panelBits.Controls.Add(this.label4);
            this.panelBits.Controls.Add(this.checkBoxBit7);
            this.panelBits.Controls.Add(this.label3);
            this.panelBits.Location = new System.Drawing.Point(0, 79);
            this.panelBits.Name = "panelBits";
            this.panelBits.Size = new System.Drawing.Size(240, 146);
            this.panelBits.Visible = false;
            // 
            // checkBoxBit0
            // 
            this.checkBoxBit0.Enabled = false;
            this.checkBoxBit0.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit0.Location = new System.Drawing.Point(82, 125);
            this.checkBoxBit0.Name = "checkBoxBit0";
            this.checkBoxBit0.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit0.TabIndex = 21;
            this.checkBoxBit0.Text = "RFU";
            this.checkBoxBit0.CheckStateChanged += new System.EventHandler(this.CheckBoxBit0CheckStateChanged);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(50, 125);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 20);
            this.label10.Text = "Bit0";
            // 
            // checkBoxBit1
            // 
            this.checkBoxBit1.Enabled = false;
            this.checkBoxBit1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit1.Location = new System.Drawing.Point(82, 108);
            this.checkBoxBit1.Name = "checkBoxBit1";
            this.checkBoxBit1.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit1.TabIndex = 18;
            this.checkBoxBit1.Text = "RFU";
            this.checkBoxBit1.CheckStateChanged += new System.EventHandler(this.CheckBoxBit1CheckStateChanged);
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(50, 108);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 20);
            this.label9.Text = "Bit1";
            // 
            // checkBoxBit2
            // 
            this.checkBoxBit2.Enabled = false;
            this.checkBoxBit2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit2.Location = new System.Drawing.Point(82, 91);
            this.checkBoxBit2.Name = "checkBoxBit2";
            this.checkBoxBit2.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit2.TabIndex = 15;
            this.checkBoxBit2.Text = "RFU";
            this.checkBoxBit2.CheckStateChanged += new System.EventHandler(this.CheckBoxBit2CheckStateChanged);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(50, 91);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 20);
            this.label8.Text = "Bit2";
            // 
            // checkBoxBit3
            // 
            this.checkBoxBit3.Enabled = false;
            this.checkBoxBit3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit3.Location = new System.Drawing.Point(82, 74);
            this.checkBoxBit3.Name = "checkBoxBit3";
            this.checkBoxBit3.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit3.TabIndex = 12;
            this.checkBoxBit3.Text = "RFU";
            this.checkBoxBit3.CheckStateChanged += new System.EventHandler(this.CheckBoxBit3CheckStateChanged);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(50, 74);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 20);
            this.label7.Text = "Bit3";
            // 
            // checkBoxBit4
            // 
            this.checkBoxBit4.Enabled = false;
            this.checkBoxBit4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit4.Location = new System.Drawing.Point(82, 57);
            this.checkBoxBit4.Name = "checkBoxBit4";
            this.checkBoxBit4.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit4.TabIndex = 9;
            this.checkBoxBit4.Text = "RFU";
            this.checkBoxBit4.CheckStateChanged += new System.EventHandler(this.CheckBoxBit4CheckStateChanged);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(50, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 20);
            this.label6.Text = "Bit4";
            // 
            // checkBoxBit5
            // 
            this.checkBoxBit5.Enabled = false;
            this.checkBoxBit5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit5.Location = new System.Drawing.Point(82, 40);
            this.checkBoxBit5.Name = "checkBoxBit5";
            this.checkBoxBit5.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit5.TabIndex = 6;
            this.checkBoxBit5.Text = "RFU";
            this.checkBoxBit5.CheckStateChanged += new System.EventHandler(this.CheckBoxBit5CheckStateChanged);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(50, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 20);
            this.label5.Text = "Bit5";
            // 
            // checkBoxBit6
            // 
            this.checkBoxBit6.Enabled = false;
            this.checkBoxBit6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit6.Location = new System.Drawing.Point(82, 23);
            this.checkBoxBit6.Name = "checkBoxBit6";
            this.checkBoxBit6.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit6.TabIndex = 3;
            this.checkBoxBit6.Text = "RFU";
            this.checkBoxBit6.CheckStateChanged += new System.EventHandler(this.CheckBoxBit6CheckStateChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(50, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 20);
            this.label4.Text = "Bit6";
            // 
            // checkBoxBit7
            // 
            this.checkBoxBit7.Enabled = false;
            this.checkBoxBit7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBit7.Location = new System.Drawing.Point(82, 6);
            this.checkBoxBit7.Name = "checkBoxBit7";
            this.checkBoxBit7.Size = new System.Drawing.Size(158, 20);
            this.checkBoxBit7.TabIndex = 1;
            this.checkBoxBit7.Text = "RFU";
            this.checkBoxBit7.CheckStateChanged += new System.EventHandler(this.CheckBoxBit7CheckStateChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(50, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 20);
            this.label3.Text = "Bit7";
            // 
            // textBoxDefaultValue
            // 
            this.textBoxDefaultValue.Enabled = false;
            this.textBoxDefaultValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.textBoxDefaultValue.Location = new System.Drawing.Point(85, 237);
            this.textBoxDefaultValue.MaxLength = 2;
            this.textBoxDefaultValue.Name = "textBoxDefaultValue";
            this.textBoxDefaultValue.Size = new System.Drawing.Size(58, 19);
            this.textBoxDefaultValue.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label11.Location = new System.Drawing.Point(3, 238);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(170, 20);
            this.label11.Text = "Default value";
            // 
            // buttonReload
            // 
            this.buttonReload.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonReload.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.buttonReload.Location = new System.Drawing.Point(159, 237);
            this.buttonReload.Name = "buttonReload";
            this.buttonReload.Size = new System.Drawing.Size(78, 21);
            this.buttonReload.TabIndex = 16;
            this.buttonReload.Text = "Reload";
            this.buttonReload.Click += new System.EventHandler(this.ButtonReloadClick);
            // 
            // labelRegisterValue
            // 
            this.labelRegisterValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelRegisterValue.Location = new System.Drawing.Point(173, 3);
            this.labelRegisterValue.Name = "labelRegisterValue";
            this.labelRegisterValue.Size = new System.Drawing.Size(64, 20);
            this.labelRegisterValue.Text = "0x00";
            this.labelRegisterValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EepromForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.buttonReload);
            this.Controls.Add(this.textBoxDefaultValue);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.comboBoxEepromElement);
            this.Controls.Add(this.panelBits);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelRegisterValue);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "EepromForm";
            this.Text = "Eeprom Memory";
            this.Load += new System.EventHandler(this.EepromFormLoad);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.EepromFormClosing);
            this.panelBits.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
