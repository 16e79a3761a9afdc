/*
 * Dialog form for creating or editing one scan action: its read type, its display format, and a
 * prefix and a suffix character. The form fills its controls from a private working action. When
 * OK passes validation, it writes the combo box choices back into that action and marks the result
 * as accepted. After the form closes, callers call GetNewAction, which hands back the working
 * action only if OK was accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using PsionRFIDDemo;
using System.Xml.Serialization;


namespace HF_Wedge
{
    /// <summary>
    /// The order of these members must match the order of cbBox_DisplayType's items, because the
    /// form converts between them by casting the selected index; for example, the third item gives
    /// SwitchDecimal (value 2).
    /// </summary>
    public enum DisplayType
    {
        Hexadecimal,
        Decimal,
        SwitchDecimal
    }

    /// <summary>
    /// LoadActionValue shows READ_ID as "READ ID" and every other value as "CUSTOM".
    /// </summary>
    public enum ReadType
    {
        READ_ID,
        CUSTOM
    }

    public class AddEditAction : Form
    {

        #region Variables

        /// <summary>
        /// The working action the dialog edits; GetNewAction gives the caller this same instance,
        /// not a copy.
        /// </summary>
        private readonly ScanProfile.Action _newAction;

        //common
        int _gNbOfCharacters = 0;
        int _gStripLeading = 0;
        int _gStripTrailing = 0;
        /// <summary>
        /// Set only by BtOkClick after CheckLoadEntry succeeds; Cancel leaves it false.
        /// </summary>
        bool _isOkButtonPressed;

        private IContainer components = null;
        private Label lbl_sfx;
        private Label lbl_prfx;
        private Button bt_AddSffx;
        private Button bt_AddPrffx;
        private Label label6;
        private Button bt_Exit;
        private Button bt_Ok;
        private Label label5;
        private Label lbl;
        private ComboBox cbBox_RdType;
        private Label label2;
        private ComboBox cbBox_DisplayType;

        #endregion

        #region Functions & Events

        public AddEditAction()
        {

            InitializeComponent();
            // Replaces the designer's height so the form spans the screen's working area;
            // AutoScroll lets the user reach controls that fall outside.
            Height = Screen.PrimaryScreen.WorkingArea.Height;

            // Only the combo boxes get defaults here; they reach _newAction when OK runs
            // CheckLoadEntry.
            cbBox_RdType.SelectedItem = "READ ID";
            cbBox_DisplayType.SelectedItem = "Hexadecimal";

            _newAction = new ScanProfile.Action();

            _isOkButtonPressed = false;
        }

        public AddEditAction(ScanProfile.Action ac)
        {
            InitializeComponent();
            Height = Screen.PrimaryScreen.WorkingArea.Height;
            // A copy of the caller's action, so that Cancel leaves that one as it was.
            _newAction = new ScanProfile.Action { ReadType = ac.ReadType, Display = ac.Display };
            _newAction.fieldSizeAndChars.PrefixChar = ac.fieldSizeAndChars.PrefixChar;
            _newAction.fieldSizeAndChars.SuffixChar = ac.fieldSizeAndChars.SuffixChar;
            _isOkButtonPressed = false;
            LoadActionValue();
        }

        private void LoadActionValue()
        {

            switch (_newAction.ReadType)
            {
                case ReadType.READ_ID:
                    cbBox_RdType.SelectedItem = "READ ID";
                    break;

                default:
                    cbBox_RdType.SelectedItem = "CUSTOM";
                    break;
            }

            // Casts the enum straight to a list position, which relies on DisplayType's member
            // order.
            cbBox_DisplayType.SelectedIndex = (int)_newAction.Display;

            // Prefix & Suffix char

            if (!CommonFunctions.isPrintableChar(_newAction.fieldSizeAndChars.PrefixChar))
            {
                // A character that is not printable is shown by its virtual-key name rather than
                // as the character itself.
                lbl_prfx.Text = PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(_newAction.fieldSizeAndChars.PrefixChar);
            }
            else
            {
                lbl_prfx.Text = _newAction.fieldSizeAndChars.PrefixChar.ToString();
            }

            if (!CommonFunctions.isPrintableChar(_newAction.fieldSizeAndChars.SuffixChar))
            {
                lbl_sfx.Text = PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(_newAction.fieldSizeAndChars.SuffixChar);
            }
            else
            {
                lbl_sfx.Text = _newAction.fieldSizeAndChars.SuffixChar.ToString();
            }
        }

        /// <summary>
        /// After an accepted OK, replaces the caller's reference with the working action and
        /// returns true; otherwise it leaves the argument untouched and returns false.
        /// </summary>
        internal bool GetNewAction(ref ScanProfile.Action action)
        {
            if (_isOkButtonPressed)
            {
                action = _newAction;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the combo box choices into _newAction. A read type is required: with none chosen,
        /// it shows a message and returns false, so the dialog stays open. A missing display choice
        /// is allowed and leaves Display as it was.
        /// </summary>
        private bool CheckLoadEntry()
        {
            bool result = false;

            if (cbBox_RdType.SelectedIndex != -1)
            {
                //case tag read type
                if (cbBox_RdType.SelectedItem.ToString() == "READ ID")
                {
                    _newAction.ReadType = ReadType.READ_ID;
                }
                if (cbBox_RdType.SelectedItem.ToString() == "CUSTOM")
                {
                    _newAction.ReadType = ReadType.CUSTOM;
                }
                result = true;
            }

            else
            {
                MessageBox.Show("Choose a Read Type");
                result = false;
            }

            if (cbBox_DisplayType.SelectedIndex != -1)
            {
                _newAction.Display = (DisplayType)cbBox_DisplayType.SelectedIndex;
            }
            return result;
        }
        /// <summary>
        /// Shows the key-capture dialog modally, reads its PressedKey after it closes, then
        /// disposes it.
        /// </summary>
        public char RetrivePrefSuffKey()
        {
            PressChar gc = new PressChar();
            gc.ShowDialog();
            char keyPressed = gc.PressedKey;
            gc.Dispose();
            return keyPressed;
        }

        #endregion

        #region Event Handlers

        private void BtExitClick(object sender, EventArgs e)
        {
            // Closes without setting the OK flag, so GetNewAction returns false.
            Close();
        }

        private void BtAddPrffxClick(object sender, EventArgs e)
        {
            char keyPressed = RetrivePrefSuffKey();
            // keyPressed is passed by ref, so the value stored below is whatever getCharKey leaves
            // in it, which may differ from the raw key.
            lbl_prfx.Text = CommonFunctions.getCharKey(ref keyPressed);
            _newAction.fieldSizeAndChars.PrefixChar = keyPressed;

        }

        private void BtAddSffxClick(object sender, EventArgs e)
        {
            char keyPressed = RetrivePrefSuffKey();
            lbl_sfx.Text = CommonFunctions.getCharKey(ref keyPressed);
            _newAction.fieldSizeAndChars.SuffixChar = keyPressed;
        }

        void BtOkClick(object sender, EventArgs e)
        {
            if (CheckLoadEntry())
            {
                _isOkButtonPressed = true;
                Close();
            }

        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl_sfx = new System.Windows.Forms.Label();
            this.lbl_prfx = new System.Windows.Forms.Label();
            this.bt_AddSffx = new System.Windows.Forms.Button();
            this.bt_AddPrffx = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.bt_Ok = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.lbl = new System.Windows.Forms.Label();
            this.cbBox_RdType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbBox_DisplayType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lbl_sfx
            // 
            this.lbl_sfx.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbl_sfx.Location = new System.Drawing.Point(99, 198);
            this.lbl_sfx.Name = "lbl_sfx";
            this.lbl_sfx.Size = new System.Drawing.Size(139, 13);
            this.lbl_sfx.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_prfx
            // 
            this.lbl_prfx.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbl_prfx.Location = new System.Drawing.Point(99, 138);
            this.lbl_prfx.Name = "lbl_prfx";
            this.lbl_prfx.Size = new System.Drawing.Size(139, 13);
            this.lbl_prfx.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // bt_AddSffx
            // 
            this.bt_AddSffx.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bt_AddSffx.Location = new System.Drawing.Point(149, 174);
            this.bt_AddSffx.Name = "bt_AddSffx";
            this.bt_AddSffx.Size = new System.Drawing.Size(46, 20);
            this.bt_AddSffx.TabIndex = 72;
            this.bt_AddSffx.Text = "+";
            this.bt_AddSffx.Click += new System.EventHandler(this.BtAddSffxClick);
            // 
            // bt_AddPrffx
            // 
            this.bt_AddPrffx.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bt_AddPrffx.Location = new System.Drawing.Point(149, 112);
            this.bt_AddPrffx.Name = "bt_AddPrffx";
            this.bt_AddPrffx.Size = new System.Drawing.Size(46, 20);
            this.bt_AddPrffx.TabIndex = 71;
            this.bt_AddPrffx.Text = "+";
            this.bt_AddPrffx.Click += new System.EventHandler(this.BtAddPrffxClick);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(3, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(167, 20);
            this.label6.Text = "Display:";
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.Snow;
            this.bt_Exit.Location = new System.Drawing.Point(128, 226);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(72, 40);
            this.bt_Exit.TabIndex = 68;
            this.bt_Exit.Text = "Cancel";
            this.bt_Exit.Click += new System.EventHandler(this.BtExitClick);
            // 
            // bt_Ok
            // 
            this.bt_Ok.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.bt_Ok.Location = new System.Drawing.Point(31, 226);
            this.bt_Ok.Name = "bt_Ok";
            this.bt_Ok.Size = new System.Drawing.Size(72, 40);
            this.bt_Ok.TabIndex = 65;
            this.bt_Ok.Text = "OK";
            this.bt_Ok.Click += new System.EventHandler(this.BtOkClick);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(3, 174);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(147, 20);
            this.label5.Text = "Suffix char:";
            // 
            // lbl
            // 
            this.lbl.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbl.Location = new System.Drawing.Point(3, 112);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(147, 20);
            this.lbl.Text = "Prefix char:";
            // 
            // cbBox_RdType
            // 
            this.cbBox_RdType.Items.Add("READ ID");
            this.cbBox_RdType.Items.Add("CUSTOM");
            this.cbBox_RdType.Location = new System.Drawing.Point(99, 32);
            this.cbBox_RdType.Name = "cbBox_RdType";
            this.cbBox_RdType.Size = new System.Drawing.Size(136, 22);
            this.cbBox_RdType.TabIndex = 64;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Read Type:";
            // 
            // cbBox_DisplayType
            // 
            this.cbBox_DisplayType.Items.Add("Hexadecimal");
            this.cbBox_DisplayType.Items.Add("Decimal");
            this.cbBox_DisplayType.Items.Add("Switch Hex bytes+Decimal");
            this.cbBox_DisplayType.Location = new System.Drawing.Point(99, 70);
            this.cbBox_DisplayType.Name = "cbBox_DisplayType";
            this.cbBox_DisplayType.Size = new System.Drawing.Size(136, 22);
            this.cbBox_DisplayType.TabIndex = 79;
            // 
            // AddEditAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(238, 271);
            this.Controls.Add(this.cbBox_DisplayType);
            this.Controls.Add(this.lbl_sfx);
            this.Controls.Add(this.lbl_prfx);
            this.Controls.Add(this.bt_AddSffx);
            this.Controls.Add(this.bt_AddPrffx);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.bt_Ok);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.cbBox_RdType);
            this.Controls.Add(this.label2);
            this.Name = "AddEditAction";
            this.Text = "Add/Edit Action";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
