using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace HF_Demo
{
    /// <summary>
    /// Form to view and edit the EEPROM elements
    /// </summary>
    public partial class EepromForm : Form
    {
        /// <summary>
        /// List of eeprom elements
        /// </summary>
        public Eeprom[] EepromElements =
        {
            new Eeprom { Description = "Station ID", RegisterValue = 0x04, Value = 0, DefaultValue=0x04, BitDetails = false },
            new Eeprom { Description = "Protocol Configuration", RegisterValue = 0x05, Value = 0, DefaultValue=0xDF,BitDetails = true,
                BitDesc = new[] { "Autostart", "Protocol mode","Extended ID","","","","","" } },
            new Eeprom { Description = "Baud Rate Configuration", RegisterValue = 0x0C, Value = 0, DefaultValue=0x04,BitDetails = true,
                BitDesc= new[] { "BS0","BS1","BS2","","","","","" } },
            new Eeprom { Description = "Operation Mode", RegisterValue = 0x0E, Value = 0, DefaultValue=0xFF,BitDetails = true,
                BitDesc = new[] { "14443A","14443B","SR716","Felica","ISO15693","","ICODEUID","GTML" } },
            new Eeprom { Description = "Reset Off Time", RegisterValue = 0x14, Value = 0, DefaultValue=0x03 },
            new Eeprom { Description = "Reset Recovery Time", RegisterValue = 0x15, Value = 0, DefaultValue=0x0F },
            new Eeprom { Description = "Rx Threshold", RegisterValue = 0x1E, Value = 0, DefaultValue=0xA5,BitDetails = true,
                BitDesc = new[] { "Min3","Min2","Min1","Min0","Coll3","Coll2","Coll1","Coll0" } },
            new Eeprom { Description = "Hardware Configuration", RegisterValue = 0x20, Value = 0, DefaultValue=0xF8,BitDetails = true,
                BitDesc = new[] { "SAM","Level Shifter","","","","","","" } },
            new Eeprom { Description = "Modulation Index", RegisterValue = 0x21, Value = 0, DefaultValue=0x1A,BitDetails = true,
                BitDesc = new[] { "ModReg0","ModReg1","ModReg2","ModReg3","ModReg4","ModReg5","","" } },
            new Eeprom { Description = "RF Level", RegisterValue = 0x22, Value = 0, DefaultValue=0x76,BitDetails = true,
                BitDesc = new[] { "RFLevel0","RFLevel1","RFLevel2","RFLevel3","RxGain0","RxGain1","RxGain2","" } },
            new Eeprom { Description = "Protocol Configuration 2", RegisterValue = 0x28, Value = 0, DefaultValue=0xFF,BitDetails = true,
                BitDesc = new[] { "Read after Write","Verify data","","","","","","" } },
            new Eeprom { Description = "PICC Timeout", RegisterValue = 0x29, Value = 0, DefaultValue=0x30,BitDetails = true,
                BitDesc = new[] { "PICC Timeout0","PICC Timeout1","PICC Timeout2","PICC Timeout3","PICC Timeout4","PICC Timeout5","PICC Timeout6","PICC Timeout7" } },
            new Eeprom { Description = "Cw Amplitude", RegisterValue = 0x2A, Value = 0, DefaultValue=0x00,BitDetails = true,
                BitDesc = new[] { "cw_amp bit0","cw_amp bit1","","","","","","" } },
            new Eeprom { Description = "Cw Max", RegisterValue = 0x2B, Value = 0, DefaultValue=0x00,BitDetails = true, 
                BitDesc= new[] { "cwmax","","","","","","","" } },
            new Eeprom { Description = "TxiLoad", RegisterValue = 0x2C, Value = 0, DefaultValue=0x0A,BitDetails = true,
                BitDesc = new[] { "Tx_iLoad bit0","Tx_iLoad bit1","Tx_iLoad bit2","Tx_iLoad bit3","","","","" } }
        };
        

        private readonly Psion.RFID.HF.Reader _reader;
        private bool _wasUpdated;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="reader"></param>
        public EepromForm(Psion.RFID.HF.Reader reader)
        {
            InitializeComponent();
            // When Device.IsWM is false, the main menu is disposed, and with it the Close menu
            // item.
            if (!Device.IsWM)
                mainMenu1.Dispose();
            _reader = reader;
        }

        /// <summary>
        /// Read the EEPROM values from the reader
        /// </summary>
        private void ReadEeprom()
        {
            // Clearing first keeps the list from holding duplicates if the read runs again.
            comboBoxEepromElement.Items.Clear();
            foreach (var eeprom in EepromElements)
            {
                //Read eeprom value from the reader
                var response = _reader.ReadEeprom(eeprom.RegisterValue);
                // A null or empty reply aborts the whole read. The load handler catches it,
                // reports it and closes the form.
                if (response == null || response.Length == 0)
                    throw new Exception("Error getting Eeprom value");
                // Only the first byte of the reply is used as the register value.
                eeprom.Value = response[0]; //Set the value in the data
                // Items are added in EepromElements order, so a combo index is also an index into
                // EepromElements.
                comboBoxEepromElement.Items.Add(eeprom.Description);
            }
        }
        /// <summary>
        /// Write eeprom value to the reader
        /// </summary>
        /// <param name="eeprom"></param>
        private void WriteEeprom(Eeprom eeprom)
        {
            // Writes the in-memory Value of the element, which may come from hex entry, the bit
            // boxes or Reload.
            var response = _reader.WriteEeprom(eeprom.RegisterValue, eeprom.Value);
            // A null or empty reply is treated as a failed write; the caller reports it and does
            // not mark the form as updated.
            if (response == null || response.Length == 0)
                throw new Exception("Error writing Eeprom value");
        }

        /// <summary>
        /// Updated screen after Eeprom element is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxEepromElementSelectedIndexChanged(object sender, EventArgs e)
        {
            //Hide the detailed display
            panelBits.Visible = false;
            // SelectedIndex is -1 when nothing is selected, for example right after the list is
            // cleared.
            if (comboBoxEepromElement.SelectedIndex != -1)
            {
                //Get the selected Eeprom element
                var eeprom = EepromElements[comboBoxEepromElement.SelectedIndex];
                // RegisterValue 0x1E is shown as "0x1E".
                labelRegisterValue.Text = string.Format("0x{0:X2}", eeprom.RegisterValue); //Display register value
                // Setting this text also raises TextChanged, so the element's Value is parsed back
                // from it.
                textBoxValue.Text = string.Format("{0:X2}", eeprom.Value); //Display  value
                //Update the bit details if needed
                if (eeprom.BitDetails)
                {
                    UpdateBitDetails(eeprom); //Update the detailed values
                    // The bit panel is shown only for elements with BitDetails; it is hidden first
                    // on every selection.
                    panelBits.Visible = true; //Show the detailed display box
                }
                textBoxDefaultValue.Text = string.Format("{0:X2}", eeprom.DefaultValue); //Default value
            }
        }
 
        /// <summary>
        /// update the bit details values
        /// </summary>
        /// <param name="eeprom">Eeprom element</param>
        private void UpdateBitDetails(Eeprom eeprom)
        {
            // Index i of bits is bit i of the value, and it drives checkBoxBit{i}.
            var bits = GetBits(eeprom.Value);
            var i = 0;
            // Only the first eight descriptions have a check box, and any further entries are
            // skipped. A register with fewer than eight leaves the remaining boxes as they were.
            foreach (var bitDescription in eeprom.BitDesc)
            {
                CheckBox checkBox = null;
                switch (i)
                {
                    case 0: checkBox = checkBoxBit0; break;
                    case 1: checkBox = checkBoxBit1; break;
                    case 2: checkBox = checkBoxBit2; break;
                    case 3: checkBox = checkBoxBit3; break;
                    case 4: checkBox = checkBoxBit4; break;
                    case 5: checkBox = checkBoxBit5; break;
                    case 6: checkBox = checkBoxBit6; break;
                    case 7: checkBox = checkBoxBit7; break;
                }
                if (checkBox != null)
                {
                    // An empty description marks a bit with no meaning here; it is shown disabled
                    // as "RFU" but still shows its current state.
                    if (bitDescription == string.Empty)
                    {
                        checkBox.Enabled = false; //Disable the check box
                        checkBox.Text = "RFU";
                    }
                    else
                    {
                        checkBox.Enabled = true; //Enable the bit
                        checkBox.Text = bitDescription; //Set the description field
                    }
                    // Changing Checked raises CheckStateChanged, which runs UpdateByte. That reads
                    // all eight boxes back into textBoxValue and eeprom.Value, including boxes not
                    // yet updated in this loop.
                    checkBox.Checked = bits[i]; //Set the value of the bit
                }
                i++;
            }
        }

        /// <summary>
        /// get the bit values of a register byte
        /// </summary>
        /// <param name="value">byte value of the register</param>
        /// <returns>Array of 8 values</returns>
        private bool[] GetBits(byte value)
        {
            // Convert.ToString gives the most significant bit first and drops leading zeros, so
            // the string is padded to 8 and then reversed below so that index i holds bit i. For
            // 0xA5, "10100101" gives true at indexes 0, 2, 5 and 7.
            var bits = Convert.ToString(value, 2).PadLeft(8, '0');
            var returnBits = new bool[8];
            for (var i = 0; i < bits.Length; i++)
            {
                //Reverse the order
                returnBits[7 - i] =
                    Convert.ToBoolean(
                        Convert.ToInt32(bits[i].ToString(CultureInfo.InvariantCulture), 2)
                        );
            }
            return returnBits;
        }

        /// <summary>
        /// Run when form get loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EepromFormLoad(object sender, EventArgs e)
        {
            try
            {
                ReadEeprom();
                // Selecting the first item raises SelectedIndexChanged, which fills in the value,
                // default and bit fields.
                if (comboBoxEepromElement.Items.Count > 0)
                    comboBoxEepromElement.SelectedIndex = 0;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                // The form is closed when any register cannot be read, so it is never shown with
                // partial values.
                Close();
            }
        }
        /// <summary>
        /// Run when value text boxes is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxValueTextChanged(object sender, EventArgs e)
        {
            try
            {
                //Convert the hex value to a byte
                var byteValue = Convert.ToByte(textBoxValue.Text, 16);
                if (comboBoxEepromElement.SelectedIndex != -1)
                {
                    var eeprom = EepromElements[comboBoxEepromElement.SelectedIndex];
                    // The new value is held only in memory; nothing reaches the reader until
                    // Apply.
                    eeprom.Value = byteValue; //Update the byte value
                    UpdateBitDetails(eeprom); //Update the bit details if required
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Button apply click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonApplyClick(object sender, EventArgs e)
        {
            //Check if the element has been selected
            if (comboBoxEepromElement.SelectedIndex != -1)
            {
                try
                {
                    //look up the eeprom element 
                    var eeprom = EepromElements[comboBoxEepromElement.SelectedIndex];
                    WriteEeprom(eeprom); //update the reader
                    MessageBox.Show("New setting applied", "Information");
                    // Set only after a write succeeded, so the reader is reset on close only when
                    // something was written.
                    _wasUpdated = true;
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }
        /// <summary>
        /// Run when the form closes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EepromFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The reader is reset only if at least one write succeeded during this session.
                if (_wasUpdated)
                {
                    // Any failure in the reset or the message is swallowed so the form can still
                    // close.
                    _reader.Reset(); //Reset the device
                    MessageBox.Show("Eeprom successfully modified", "Information");
                }
            }
            catch (Exception)
            {
                //Can't do anything about it if an exception is thrown
            }
        }
        /// <summary>
        /// Update the textbox value to match the bit setting
        /// </summary>
        private void UpdateByte()
        {
            // The string is built from bit 7 down to bit 0 so that base-2 parsing reads it most
            // significant bit first. Bits 7, 5, 2 and 0 set give "10100101", which is 165 and
            // shows as "A5".
            var bitString = (checkBoxBit7.Checked ? "1" : "0") +
                                    (checkBoxBit6.Checked ? "1" : "0") +
                                    (checkBoxBit5.Checked ? "1" : "0") +
                                    (checkBoxBit4.Checked ? "1" : "0") +
                                    (checkBoxBit3.Checked ? "1" : "0") +
                                    (checkBoxBit2.Checked ? "1" : "0") +
                                    (checkBoxBit1.Checked ? "1" : "0") +
                                    (checkBoxBit0.Checked ? "1" : "0");
            //Convert the binary to decimal
            var value = Convert.ToInt32(bitString, 2);
            if (comboBoxEepromElement.SelectedIndex != -1)
            {
                //get the selected eeprom
                var eeprom = EepromElements[comboBoxEepromElement.SelectedIndex];
                // Setting the text raises TextChanged, which parses it back into eeprom.Value and
                // refreshes the check boxes.
                textBoxValue.Text = string.Format("{0:X2}", value); //Update the byte value
                eeprom.Value = (byte)value;
            }
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit7CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit6CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit5CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit4CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit3CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit2CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit1CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Check box state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxBit0CheckStateChanged(object sender, EventArgs e)
        {
            UpdateByte();
        }
        /// <summary>
        /// Button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonReloadClick(object sender, EventArgs e)
        {
            try
            {
                // Copies the default into the value box. TextChanged then updates the element's
                // Value, but it is written to the reader only on Apply.
                textBoxValue.Text = textBoxDefaultValue.Text;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Menu exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem1Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
