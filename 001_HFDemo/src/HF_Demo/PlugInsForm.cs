/*
 * Lists the plug-ins that PlugInManager returns and runs the selected one against the reader. When
 * the form loads, each plug-in's key and version fill one row, and a colored status label reports
 * the load result. Launch needs exactly one selected row. It looks the plug-in up again by the key
 * in that row's first column, calls Execute with the reader, and shows success or failure in the
 * label.
 */
#region

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Psion.RFID;
using Psion.RFID.HF;
using Psion.RFID.PlugIns;

#endregion

namespace HF_Demo
{
    /// <summary>
    /// Summary description for PlugInsForm.
    /// </summary>
    public sealed partial class PlugInsForm : Form
    {
        /// <summary>
        /// Passed to the selected plug-in's Execute.
        /// </summary>
        private readonly Reader _reader;
        /// <summary>
        /// Starts empty and is replaced by the manager's result at load; if that result is null,
        /// Launch does nothing after showing "Executing...".
        /// </summary>
        private ArrayList _plugIns;
        public PlugInsForm(Reader reader)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Set the Form position and size
            //
            Height = Screen.PrimaryScreen.WorkingArea.Height;

            _plugIns = new ArrayList();
            _reader = reader;
        }
        #region Plug-In Methods
        private void LoadPlugins()
        {
            try
            {
                try
                {
                    // A null result shows the orange "none found" text, while an empty non-null
                    // list still reports a green success.
                    _plugIns = PlugInManager.Instance.Get(typeof(PlugIn));
                    if (_plugIns != null)
                    {
                        // Each entry is cast to PlugIn, and its Key and Version fill the two
                        // columns.
                        foreach (PlugIn plugIn in _plugIns)
                        {
                            ListViewItem item = new ListViewItem(new[] { plugIn.Key, plugIn.Version });
                            lv_plugIns.Items.Add(item);
                        }
                        _lbPlugIns.ForeColor = Color.Green;
                        _lbPlugIns.Text = "Plug-ins loaded";
                    }
                    else
                    {
                        _lbPlugIns.ForeColor = Color.Orange;
                        _lbPlugIns.Text = "No Plug-ins found";
                    }
                }

                catch (Exception)
                {
                    // The outer catch only sees exceptions thrown from inside this block and shows
                    // their message.
                    _lbPlugIns.ForeColor = Color.Red;
                    _lbPlugIns.Text = "Error in Plug-ins loading";
                }
            }
            catch (Exception ex)
            {
                _lbPlugIns.Text = ex.Message;
            }
        }
        
        #endregion
        #region Events
        private void MenuItem1Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        private void PlugInsFormLoad(object sender, EventArgs e)
        {
            // Filled once each time the form's Load event fires.
            LoadPlugins();
        }

        private void BtLaunchClick(object sender, EventArgs e)
        {
            try
            {
                // FullRowSelect is on, so one selected index means one row, and anything else does
                // nothing.
                if (lv_plugIns.SelectedIndices.Count == 1)
                {
                    _lbPlugIns.ForeColor = Color.Black;
                    _lbPlugIns.Text = "Executing...";
                    // Repaints the label now, before Execute blocks the UI thread.
                    _lbPlugIns.Refresh();
                    if (_plugIns != null)
                    {
                        // The first column holds the Key used to fetch the plug-in.
                        string pluginName = lv_plugIns.Items[lv_plugIns.SelectedIndices[0]].SubItems[0].Text;
                        PlugIn plugIn = PlugInManager.Instance.Get(typeof(PlugIn), pluginName);
                        try
                        {
                            plugIn.Execute(_reader);
                            _lbPlugIns.ForeColor = Color.Green;
                            _lbPlugIns.Text = "Execution succeeded";
                        }
                        catch (Exception ex)
                        {
                            // A failed run, or a key that finds no plug-in, shows its cause in red.
                            _lbPlugIns.ForeColor = Color.Red;
                            _lbPlugIns.Text = "Execution failed: " + ex.Message;
                        }
                        _lbPlugIns.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised outside the inner try, such as from the lookup, appear in a
                // message box.
                MessageBox.Show(ex.Message, "ERROR");
            }
        }
    }
}
