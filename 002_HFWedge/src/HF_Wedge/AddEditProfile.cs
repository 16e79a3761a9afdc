/*
 * Dialog that builds or edits one scan profile: a profile name picked from a fixed set, a trigger
 * button, a barcode option and an ordered list of actions. The first constructor prepares a new
 * profile and preselects the first name no existing profile uses. The second loads an existing
 * profile with its name locked. Actions are kept in the Actions list and mirrored row for row in
 * listView1, and every add, edit or remove updates both at the same index. After the dialog
 * closes, the caller reads results through GetActions or GetEditedNewProfile, which return data
 * only if OK passed its checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using PsionTeklogix.Trigger;

namespace HF_Wedge
{
    public partial class AddEditProfile : Form
    {
        /// <summary>
        /// Translates between the trigger friendly names shown in cbBox_TrigButt and the trigger
        /// IDs stored in a profile.
        /// </summary>
        private readonly TriggerControl _tc;
        /// <summary>
        /// Existing profiles, used only to reject or skip profile names that are already taken.
        /// </summary>
        private List<ScanProfile> _listScanProfile;
        /// <summary>
        /// Replaces the designer's trigger items at construction, and also decides which selected
        /// triggers enable the barcode option.
        /// </summary>
        private static readonly List<string> ListScanNames = new List<string>{"L. Side Scan", "R. Side Scan", "Scan", "Grip Trigger"};
        private ScanProfile _scanProfile;
        /// <summary>
        /// Kept index-aligned with the rows of listView1; BtEditActionClick and BtRmvClick rely on
        /// row N describing Actions[N].
        /// </summary>
        public List<ScanProfile.Action> Actions;
        /// <summary>
        /// Set only by BtOkClick after validation; GetActions and GetEditedNewProfile return
        /// nothing while it is false, so Cancel or closing the window yields no result.
        /// </summary>
        public bool IsOkButtonPressed;
        /// <summary>
        /// True only in the edit constructor, where it turns off the duplicate-name check in
        /// comboBoxProfileName_SelectedIndexChanged.
        /// </summary>
        public bool Editing;

        public AddEditProfile(List<ScanProfile> listScanProfile)
        {
            InitializeComponent();

            // Stretches the form to the screen's working-area height; the designer sets AutoScroll
            // so the content can still scroll.
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

            UpdateComboBoxTriggerList();

            IsOkButtonPressed = false;

            Actions = new List<ScanProfile.Action>();

            try
            {
                // If creating the trigger control throws, the user is told and construction
                // continues.
                _tc = new TriggerControl();
            }
            catch (Exception e) { MessageBox.Show("Please check that the Add-on CAB file is already installed\r\n" + e.Message); }

            // Must be assigned before SelectFirstProfileAvailable, which iterates this list and,
            // by setting SelectedItem, fires the duplicate check that iterates it too.
            _listScanProfile = listScanProfile;

            SelectFirstProfileAvailable();

            _scanProfile = new ScanProfile();
            // New profiles start with barcode support off, and the option stays disabled until a
            // listed trigger is chosen.
            cb_barcodeOption.SelectedItem = "RFID only";
        }

        /// <summary>
        /// Initializing for editing process
        /// </summary>
        /// <param name="listScanProfile">scan profile list for data validation </param>
        /// <param name="scProfile">scan profile to edit</param>
        public AddEditProfile(List<ScanProfile> listScanProfile, ScanProfile scProfile)
        {
            InitializeComponent();
            
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

            UpdateComboBoxTriggerList();

            IsOkButtonPressed = false;

            Actions = new List<ScanProfile.Action>();

            _tc = new TriggerControl();

            _scanProfile = scProfile;
            _listScanProfile = listScanProfile;
            // Set before the profile name is selected, so the selection event does not report the
            // edited profile's own name as a duplicate.
            Editing = true;

            comboBoxProfileName.Enabled = false;

            comboBoxProfileName.SelectedItem = scProfile.ProfileName;

            // Actions was created above; this fills it and listView1 with the stored actions in
            // their stored order.
            SaveActionLoadLstView(scProfile.Actions);

            bool match = false;
            // Matches the stored trigger ID by friendly name against the combo items; a lookup
            // that throws just skips that item.
            foreach (string item in cbBox_TrigButt.Items)
            {
                try
                {
                    if (item == _tc.GetTriggerSourceFriendlyName(scProfile.TriggerID))
                    {
                        match = true;
                        cbBox_TrigButt.SelectedItem = item;
                        break;
                    }
                }
                catch { }
            }
            // A trigger whose name is not among the listed ones is appended and selected; if the
            // lookup fails again, no trigger is selected and OK will ask for one.
            if (!match)
            {
                try
                {
                    var name = _tc.GetTriggerSourceFriendlyName(scProfile.TriggerID);
                    cbBox_TrigButt.Items.Add(name);
                    cbBox_TrigButt.SelectedItem = name;
                }
                catch (Exception) { }
            }
            cb_barcodeOption.SelectedItem = scProfile.SupportBarcode ? "RFID+Barcode" : "RFID only";
        }

        /// <summary>
        /// Update value in ComboBox to match Trigger list
        /// </summary>
        private void UpdateComboBoxTriggerList()
        {
            cbBox_TrigButt.Items.Clear();
            foreach (var name in ListScanNames)
            {
                cbBox_TrigButt.Items.Add(name);
            }
        }

        /// <summary>
        /// Get Action list 
        /// </summary>
        /// <param name="lstOfActions">Reference for a list of action</param>
        /// <returns>True: Get list of action False: Do not get list of action (Cancel button pressed)</returns>
        public bool GetActions(ref List<ScanProfile.Action> lstOfActions)
        {
            if (IsOkButtonPressed)
            {
                // Hands back the Actions list itself, not a copy, so later changes through either
                // reference are seen by both.
                lstOfActions = Actions;
                return true;
            }
            return false;
        }

        private void bt_AddTrigger_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Save action and load it into listView
        /// </summary>
        /// <param name="ac"></param>
        public void SaveActionLoadLstView(ScanProfile.Action ac)
        {

            Actions.Add(ac);

            // Each row holds three cells in column order: read type, prefix, suffix.
            listView1.Items.Add(new ListViewItem(ac.ReadType.ToString()));
            // The new row is last, so its index is Count - 1.
            int itemInserted = listView1.Items.Count;
            // Non-printable prefix or suffix characters are shown by their virtual-key name,
            // printable ones as the character itself.
            if (!PsionRFIDDemo.CommonFunctions.isPrintableChar(ac.fieldSizeAndChars.PrefixChar))
            {
                listView1.Items[itemInserted - 1].SubItems.Add(PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(ac.fieldSizeAndChars.PrefixChar));
            }
            else
            {
                listView1.Items[itemInserted - 1].SubItems.Add(ac.fieldSizeAndChars.PrefixChar.ToString());
            }
            if (!PsionRFIDDemo.CommonFunctions.isPrintableChar(ac.fieldSizeAndChars.SuffixChar))
            {
                listView1.Items[itemInserted - 1].SubItems.Add(PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(ac.fieldSizeAndChars.SuffixChar));
            }
            else
            {
                listView1.Items[itemInserted - 1].SubItems.Add(ac.fieldSizeAndChars.SuffixChar.ToString());
            }
        }

        /// <summary>
        /// Save action and load it into listView
        /// </summary>
        /// <param name="listAc">List of actions </param>
        public void SaveActionLoadLstView(List<ScanProfile.Action> listAc)
        {
            // Same row layout as the single-action overload, applied to each action in list order.
            foreach (ScanProfile.Action ac in listAc)
            {
                Actions.Add(ac);

                listView1.Items.Add(new ListViewItem(ac.ReadType.ToString()));

                int itemInserted = listView1.Items.Count;

                if (!PsionRFIDDemo.CommonFunctions.isPrintableChar(ac.fieldSizeAndChars.PrefixChar))
                {
                    listView1.Items[itemInserted - 1].SubItems.Add(PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(ac.fieldSizeAndChars.PrefixChar));
                }
                else
                {
                    listView1.Items[itemInserted - 1].SubItems.Add(ac.fieldSizeAndChars.PrefixChar.ToString());
                }
                if (!PsionRFIDDemo.CommonFunctions.isPrintableChar(ac.fieldSizeAndChars.SuffixChar))
                {
                    listView1.Items[itemInserted - 1].SubItems.Add(PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(ac.fieldSizeAndChars.SuffixChar));
                }
                else
                {
                    listView1.Items[itemInserted - 1].SubItems.Add(ac.fieldSizeAndChars.SuffixChar.ToString());
                }
            }
        }

        /// <summary>
        /// Get editted scan profile
        /// </summary>
        /// <param name="newProfile"> Reference of the profile to return</param>
        /// <returns>True: retrieving data is ok False: Retrieving or convertion failure</returns>
        public bool GetEditedNewProfile(ref ScanProfile newProfile)
        {
            if (IsOkButtonPressed)
            {
                try
                {
                    // SelectedItem is null when nothing is selected, so ToString throws and the
                    // catch reports it; the same holds for the trigger combo on the next line.
                    newProfile.ProfileName = comboBoxProfileName.SelectedItem.ToString();
                    // Converts the chosen friendly name back into a trigger ID.
                    newProfile.TriggerID = _tc.GetTriggerSourceId(cbBox_TrigButt.SelectedItem.ToString());
                    // Index 1 is "RFID+Barcode" in the designer's item order; any other index,
                    // including -1, means no barcode.
                    newProfile.SupportBarcode = cb_barcodeOption.SelectedIndex == 1;

                    // The profile receives the Actions list reference itself.
                    newProfile.Actions = Actions;
                    return true;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Verify then close window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtOkClick(object sender, EventArgs e)
        {
            // OK needs a selected trigger and at least one action; the profile name is not checked
            // here.
            if (cbBox_TrigButt.SelectedIndex != -1)
            {
                if (listView1.Items.Count != 0)
                {
                    IsOkButtonPressed = true;
                    this.Close();
                }
                else
                    MessageBox.Show("Please Add an Action");
            }
            else
                MessageBox.Show("Please Choose a Trigger");
        }

        /// <summary>
        /// Do not get action and close window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtExitClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Add action window call
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtAddActionClick(object sender, EventArgs e)
        {
            ScanProfile.Action action = new ScanProfile.Action();
            // The action editor is modal; its result is read after ShowDialog returns, and the
            // form is disposed either way.
            AddEditAction wfrmaddEditAction = new AddEditAction();
            wfrmaddEditAction.ShowDialog();

            // The action is appended only when GetNewAction returns true.
            if (wfrmaddEditAction.GetNewAction(ref action))
            {
                SaveActionLoadLstView(action);
            }
            wfrmaddEditAction.Dispose();
        }

        /// <summary>
        /// Edit Action window call and update list of actions 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtEditActionClick(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count != 0)
            {
                ScanProfile.Action action = new ScanProfile.Action();
                // Only the first selected row is edited.
                int index = listView1.SelectedIndices[0];
                if (index != -1)
                {
                    // The editor is seeded with the stored action at the same index as the
                    // selected row.
                    AddEditAction wfrmaddEditAction = new AddEditAction(Actions[index]);
                    wfrmaddEditAction.ShowDialog();
                    if (wfrmaddEditAction.GetNewAction(ref action))
                    {
                        Actions[index] = action;

                        // The row is rebuilt in place: its cells are cleared, the read-type text
                        // is set, then the prefix and suffix cells are appended in the layout used
                        // by SaveActionLoadLstView, so the row keeps its position.
                        listView1.Items[index].SubItems.Clear();

                        listView1.Items[index].Text = action.ReadType.ToString();

                        if (!PsionRFIDDemo.CommonFunctions.isPrintableChar(action.fieldSizeAndChars.PrefixChar))
                        {
                            listView1.Items[index].SubItems.Add(PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(action.fieldSizeAndChars.PrefixChar));
                        }
                        else
                        {
                            listView1.Items[index].SubItems.Add(action.fieldSizeAndChars.PrefixChar.ToString());
                        }
                        if (!PsionRFIDDemo.CommonFunctions.isPrintableChar(action.fieldSizeAndChars.SuffixChar))
                        {
                            listView1.Items[index].SubItems.Add(PsionRFIDDemo.KeyHandler.VirtualKeys.GetName(action.fieldSizeAndChars.SuffixChar));
                        }
                        else
                        {
                            listView1.Items[index].SubItems.Add(action.fieldSizeAndChars.SuffixChar.ToString());
                        }
                    }
                    wfrmaddEditAction.Dispose();
                }
            }
        }

        /// <summary>
        /// Remove selected action from the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtRmvClick(object sender, EventArgs e)
        {
            const MessageBoxButtons messageButton = MessageBoxButtons.YesNo;
            const MessageBoxIcon messageIcon = MessageBoxIcon.Question;
            const MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;
            // Yes is the default button; the question is asked even when no row is selected, in
            // which case the loop below removes nothing.
            var result = MessageBox.Show("Are you sure you want to remove action?", "CONFIRM",
                                         messageButton, messageIcon, defaultButton);

            if (result == DialogResult.Yes)
            {
                if (listView1.Items.Count != 0)
                {
                    // Each index is removed from both listView1 and Actions to keep them aligned,
                    // from the last one up so that the indexes still to remove stay valid.
                    foreach (int indexes in listView1.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToList())
                    {
                        // For selected rows 1 and 3, row 3 goes first, so index 1 still names the
                        // same row and action.
                        listView1.Items.RemoveAt(indexes);
                        Actions.RemoveAt(indexes);
                    }
                }
            }
        }

        private void comboBoxProfileName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while editing, since the name combo is then disabled and the current name
            // already exists in the list.
            if (Editing == false)
            {
                string profileName = comboBoxProfileName.SelectedItem.ToString();
                foreach (ScanProfile scProf in _listScanProfile)
                {
                    if (profileName.Equals(scProf.ProfileName))
                    {
                        MessageBox.Show("This profile already exist");
                        // Re-selects the first free name, which fires this handler again with a
                        // name that passes the check.
                        SelectFirstProfileAvailable();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first combo item that no existing profile uses; with profiles RFID and RFID3
        /// it selects RFID2, and when all three names are taken the selection is left unchanged.
        /// </summary>
        private void SelectFirstProfileAvailable()
        {
            foreach (var item in comboBoxProfileName.Items)
            {
                bool match = false;
                foreach (ScanProfile scProf in _listScanProfile)
                {
                    if (item.Equals(scProf.ProfileName))
                    {
                        match = true;
                        
                    }
                }
                if (!match)
                {
                    comboBoxProfileName.SelectedItem = item;
                    break;
                }
            }
        }

        private void cbBox_TrigButt_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disabled by default and enabled only when the selected trigger text is one of
            // ListScanNames, so a trigger name appended by the edit constructor leaves barcode
            // support unavailable.
            cb_barcodeOption.Enabled = false;
            if (cbBox_TrigButt.SelectedIndex != -1)
            {
               foreach (string scn in ListScanNames)
                {
                    if (cbBox_TrigButt.Text.Equals(scn))
                        cb_barcodeOption.Enabled = true;
                }
            }
        }
    }
    
}
