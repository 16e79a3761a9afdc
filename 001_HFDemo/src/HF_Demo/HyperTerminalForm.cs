/*
 * Sends one command with hex data to the reader and logs the exchange in a console list. A send
 * echoes the command in gray, parses the data, saves the command line at the top of a history of
 * at most ten entries, and times the reader call. The reply is then shown as hex and ASCII, and
 * any error is shown in red. Every send ends with an orange timing line. Picking a history entry
 * splits it back into the command and data boxes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Psion.RFID.HF;

namespace HF_Demo
{
    /// <summary>
    /// Summary description for HyperTerminalForm.
    /// </summary>
    public sealed partial class HyperTerminalForm : Form
    {
        /// <summary>
        /// Supplied by the caller and used for every send.
        /// </summary>
        readonly Reader _reader;

        public HyperTerminalForm(Reader reader)
        {
            InitializeComponent();

            // The Close menu is disposed unless Device.IsWM is true.
            if (!Device.IsWM)
                mainMenu1.Dispose();

            //
            // Set the Form position and size
            //
            Height = Screen.PrimaryScreen.WorkingArea.Height;

            _reader = reader;
        }

        #region Events
        private void BtRunClick(object sender, EventArgs e)
        {
            if (checkBoxClearBeforeSending.Checked)
                lstVw_Cnsl.Items.Clear();
            // Created outside the try so the finally block can read it; if a send fails before
            // Start, it reports 0 ms.
            var watch = new Stopwatch();
            try
            {
                try
                {
                    // Command and data are joined by one space, the separator that the history
                    // handler splits on.
                    string cmd = txtbx_cmd.Text + " " + txtbx_data.Text;
                    lstVw_Cnsl.Items.Add(new ListViewItem("> " + cmd));
                    lstVw_Cnsl.Items[lstVw_Cnsl.Items.Count - 1].ForeColor = System.Drawing.Color.Gray;
                    // The exception goes to the general catch below, which shows the message in
                    // red.
                    if (txtbx_cmd.Text.Equals(""))
                    {
                        throw new Exception("Empty Cmd not allowed");
                    }
                    // Parsing runs before the history update, so data with an odd length or
                    // non-hex digits throws here and is never saved.
                    byte[] buf = ConvertHelpers.ConvertHexStringToByteArray(txtbx_data.Text);

                    //if the value not exists in the list of command history than save it.
                    bool present = cbHistory.Items.Cast<string>().Any(savedCmd => savedCmd == cmd);

                    // New lines go to index 0, so the list is newest first, and a repeated line is
                    // neither added nor moved; each click inserts at most one entry, so dropping
                    // the last entry keeps the count at ten.
                    if (!present)
                        cbHistory.Items.Insert(0, cmd);

                    //history contains maximum 10 entries
                    if (cbHistory.Items.Count > 10)
                        cbHistory.Items.RemoveAt(cbHistory.Items.Count - 1);

                    // Only the reader call is timed, not parsing or display.
                    watch.Start();

                    byte[] retbuf = _reader.Protocol(txtbx_cmd.Text,buf);

                    watch.Stop();

                    // The reply passes through this check before it is displayed; an exception
                    // thrown here ends in the red catch.
                    RFIDHelpers.CheckErrors(retbuf);

                    string hex = ConvertHelpers.ConvertByteArrayToHexString(retbuf);
                    lstVw_Cnsl.Items.Add(new ListViewItem("< (HEX): " + hex));
                    lstVw_Cnsl.Items[lstVw_Cnsl.Items.Count - 1].ForeColor = System.Drawing.Color.Black;

                    string ascii = ConvertHelpers.HexConvertToString(retbuf, "");
                    lstVw_Cnsl.Items.Add(new ListViewItem(string.Format("< (ASCII): {0} ", ascii)));
                }
                catch (InvalidCastException exc)
                {
                    // This message is followed by a red hint that the data must be hex digits.
                    lstVw_Cnsl.Items.Add(new ListViewItem("< Err: " + exc.Message));
                    lstVw_Cnsl.Items.Add(new ListViewItem("Should be hexadecimal value [0..9A..F]"));
                    lstVw_Cnsl.Items[lstVw_Cnsl.Items.Count - 1].ForeColor = System.Drawing.Color.Red;
                }
                catch (Exception ex)
                {
                    lstVw_Cnsl.Items.Add(new ListViewItem("< " + ex.Message));
                    lstVw_Cnsl.Items[lstVw_Cnsl.Items.Count - 1].ForeColor = System.Drawing.Color.Red;
                }
            }
            finally
            {
                // Runs on success and on failure; the second Stop covers a Protocol call that
                // throws.
                watch.Stop();
                lstVw_Cnsl.Items.Add(new ListViewItem(String.Format("Command Executed in {0:000} ms", watch.ElapsedMilliseconds)));
                lstVw_Cnsl.Items[lstVw_Cnsl.Items.Count - 1].ForeColor = System.Drawing.Color.Orange;
            }
        }

        private void CbHistorySelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no entry is selected.
            if (cbHistory.SelectedIndex != -1)
            {
                // "v 0102" gives "v" and "0102"; "v " gives "v" and an empty data string; any
                // further space-separated pieces are dropped.
                string[] cmdOptionStr = cbHistory.Items[cbHistory.SelectedIndex].ToString().Split(' ');
                txtbx_cmd.Text = cmdOptionStr[0];
                txtbx_data.Text = cmdOptionStr[1];
            }
        }

        private void BtClearClick(object sender, EventArgs e)
        {
            lstVw_Cnsl.Items.Clear();
        }

        private void MenuItem1Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
