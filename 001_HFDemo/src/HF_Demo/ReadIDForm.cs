/*
 * Runs an RFID tag inventory for a form: while reading, a 1 ms timer polls the reader once per
 * tick through ReadTagID, which folds each tag ID into _listTags as an {id, count} pair. After
 * each poll, InventoryTimerTick times the read, sets a beep level and calls Displayer, which
 * merges _listTags into the ListView and recomputes both totals. The READ/STOP button starts and
 * stops the timers, and closing the form stops them first. Column clicks re-sort the ListView
 * rows, flipping direction on each click. SAVE writes the totals and rows to a CSV or text file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Windows.Forms;

namespace HF_Demo
{
    public sealed partial class ReadIDForm : Form 
    {
        /// <summary>
        /// Reader supplied by the caller; ReadTagID sends it the "s" command on every inventory
        /// tick.
        /// </summary>
        private readonly Psion.RFID.HF.Reader _reader;

        /// <summary>
        /// True while idle, with the button showing READ; false while the inventory timer is
        /// running.
        /// </summary>
        private bool _btRdStatus;                            //Read Button Status
        private int _column;                                 //List View Column
        /// <summary>
        /// Set by each inventory tick to that tick's reads per second and shown by PlaySound.
        /// </summary>
        private float _avgRdSpeed;                           //Tag read speed
        /// <summary>
        /// Reads counted by ReadTagID during the current tick; InventoryTimerTick resets it to 0
        /// after using it.
        /// </summary>
        private int _totalNbtagRead;
        /// <summary>
        /// Each element is itself an ArrayList holding [string tag ID, boxed int count]; Displayer
        /// and ReadTagID cast index 1 to int, so the count must stay an int.
        /// </summary>
        private readonly ArrayList _listTags;                // ArrayList used to store tag data (Tag+Nbr tag read)
        private StreamWriter _rdFileStream;                  // StreamWriter declaration
        /// <summary>
        /// Scratch copy of the ListView rows, filled by LstVTagReadColumnClick, sorted by Sort and
        /// then written back.
        /// </summary>
        private List<ListViewItem> _lstvwItem;               // List to display tag found
        /// <summary>
        /// Shared by both columns; flipped after every successful sort, so the first click sorts
        /// ascending and the next one descending.
        /// </summary>
        private bool _sortDirectionAsc;
        /// <summary>
        /// Beep level chosen from the tick's read count; PlaySound turns it into a beep or silence.
        /// </summary>
        private SoundFrequency _sndFreq;
        private int _cptSound;

        private readonly SoundPlayer _beepInventory;
        private readonly SoundPlayer _beepNewTag;

        /// <summary>
        ///
        /// ReadIDForm Constructor: Define and initialaze class field
        /// </summary>
        public ReadIDForm(Psion.RFID.HF.Reader reader)
        {
            InitializeComponent();
            // When Device.IsWM is false, the main menu is disposed right after InitializeComponent
            // attached it.
            if (!Device.IsWM)
            {
                mainMenu1.Dispose();
            }
            // Stretches the form to the full height of the screen's working area.
            Height = Screen.PrimaryScreen.WorkingArea.Height;

            _reader = reader;
            _btRdStatus = true;
            _totalNbtagRead = 0;
            _avgRdSpeed = 0;
            _lstvwItem = new List<ListViewItem>();
            _sortDirectionAsc = true;
            _listTags = new ArrayList( );                    // each time we read a new tag, it is added into this ArrayList

            _sndFreq = SoundFrequency.LowFreq;
            _cptSound = 0;
            // Both sound files are loaded from the Sounds folder under IOHelpers.ApplicationPath.
            _beepInventory=new SoundPlayer(IOHelpers.ApplicationPath+"Sounds/Beep_Inventory.wav");
            _beepNewTag=new SoundPlayer(IOHelpers.ApplicationPath+"Sounds/Beep_NewTag.wav");
        }

        /// <summary>
        /// Rebuilds the display from _listTags: a tag already in the ListView gets its count cell
        /// updated, and any other tag is appended as a new row. The totals are recomputed from
        /// _listTags rather than from the ListView, so they overwrite the running increment
        /// ReadTagID made to lbl_SumTagRead.
        /// </summary>
        private void Displayer()
        {
            var totalNbTagsRead = 0;
            var nbOfDifferentTags = 0;

            foreach (ArrayList tagInfos in _listTags)
            {
                ListViewItem listViewItem = new ListViewItem(new[] {tagInfos[0].ToString(), tagInfos[1].ToString()});
                if (LstVTagRead.Items.Count == 0)
                {
                    LstVTagRead.Items.Add(listViewItem);
                }
                else
                {
                    var tagsNodeAlreadyExists = false;
                    // Linear scan per tag: matching is on the ID text in the first column, so the
                    // cost grows with rows × tags on every tick.
                    for (var row = 0; row < LstVTagRead.Items.Count; row++)
                    {
                        if (LstVTagRead.Items[row].SubItems[0].Text == tagInfos[0].ToString())
                        {
                            tagsNodeAlreadyExists = true;
                            // An unchanged count needs no write, so the scan stops at that row.
                            if(LstVTagRead.Items[row].SubItems[1].Text == tagInfos[1].ToString()) break;
                            LstVTagRead.Items[row].SubItems[1].Text = tagInfos[1].ToString();
                        }
                    }
                    if(!tagsNodeAlreadyExists)
                        LstVTagRead.Items.Add(listViewItem);
                }
                // Example: entries {A,3} and {B,1} give 4 tags read and 2 distinct tags.
                totalNbTagsRead += (int)tagInfos[1];
                nbOfDifferentTags += 1;
            }
            lbl_SumTagRead.Text = totalNbTagsRead.ToString(CultureInfo.InvariantCulture);
            lbl_SumDistTagRd.Text = nbOfDifferentTags.ToString(CultureInfo.InvariantCulture);
            Refresh();
        }


        // comparator function used for sorting
        private int CompareReadCounts(ListViewItem item1, ListViewItem item2)
        {
            // Counts are parsed back from the cell text. Descending order negates the difference,
            // so counts 5 and 2 give 3 ascending and −3 descending.
            try
            {
                if (_sortDirectionAsc == true)
                    return Convert.ToInt32(item1.SubItems[1].Text) - Convert.ToInt32(item2.SubItems[1].Text);

                return -Convert.ToInt32(item1.SubItems[1].Text) + Convert.ToInt32(item2.SubItems[1].Text);
            }
            catch (Exception exp)
            {
                // A cell that cannot be parsed shows the exception text in red, and the pair is
                // reported as -1 so the sort can continue.
                lbl_TagFound.Text = "";
                lbl_TagFound.ForeColor = Color.Red;
                lbl_TagFound.Text = exp.Message;
                return -1;
            }

        }


        // comparator function used for sorting
        private int CompareTagIds(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                // String.Compare here is the culture-sensitive overload; descending order negates
                // its result.
                if (_sortDirectionAsc == true)
                    return String.Compare(item1.SubItems[0].Text,
                                          item2.SubItems[0].Text);

                return -String.Compare(item1.SubItems[0].Text,
                                       item2.SubItems[0].Text);
            }
            catch (Exception exp)
            {
                lbl_TagFound.Text = "";
                lbl_TagFound.ForeColor = Color.Red;
                lbl_TagFound.Text = exp.Message;
                return -1;
            }
        }


        /// <summary>
        /// sorts the list according to the choosen column
        /// </summary>
        private void Sort()
        {
            // Rows with fewer than two subitems are dropped from the copy, so they disappear from
            // the ListView once it is rebuilt from the sorted copy.
            if (_lstvwItem.Count > 1)
            {
                _lstvwItem = _lstvwItem.Where(item => item.SubItems.Count > 1).ToList();

                if (_lstvwItem.Count > 1)
                {
                    // Column 0 sorts by tag ID text and column 1 by read count.
                    if (_column == 0)
                    {
                        _lstvwItem.Sort(CompareTagIds);
                    }
                    else if (_column == 1)
                    {
                        _lstvwItem.Sort(CompareReadCounts);
                    }
                }
            }
        }


        /// <summary>
        /// With toWhite false, rows alternate PeachPuff, SkyBlue, PeachPuff… starting at row 0;
        /// with toWhite true, every row turns white. Nothing changes when the list holds fewer than
        /// two rows.
        /// </summary>
        private void ColorListView(bool toWhite)
        {
            var isWhite = false;
            for (var row = 0; row < LstVTagRead.Items.Count && LstVTagRead.Items.Count > 1; row++)
            {
                if (!toWhite)
                {
                    if (isWhite)
                    {
                        LstVTagRead.Items[row].BackColor = Color.SkyBlue;
                        isWhite = false;
                    }
                    else
                    {
                        LstVTagRead.Items[row].BackColor = Color.PeachPuff;
                        isWhite = true;
                    }
                }
                else
                {
                    LstVTagRead.Items[row].BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Event Handler of Read Button
        /// </summary>
        void BtReadClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            //if button's caption is read we can read else we stop reading
            if (_btRdStatus)
            {
                InventoryTimer.Enabled = true;
                bt_read.Text = "STOP";
                _btRdStatus = false;
            }
            else
            {
                bt_read.Text = "READ";
                _btRdStatus = true;
                // Stopping also turns off the sound timer and clears the status line, so nothing
                // keeps beeping or showing a stale FOUND after STOP.
                InventoryTimer.Enabled = false;
                soundTimer.Enabled = false;

                lbl_TagFound.Text = "";
            }

            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Event Handler of clear Button
        /// </summary>
        void BtClrClick(object sender, EventArgs e)
        {
            // Clears the ListView and _listTags together; clearing only the ListView would let the
            // next Displayer call bring back every old row and count.
            LstVTagRead.Items.Clear();
            _listTags.Clear();
            lbl_rdSpd.Text = "";
            lbl_SumDistTagRd.Text = "0";
            lbl_SumTagRead.Text = "0";

            lbl_TagFound.Text = "";
        }


        /// <summary>
        /// Event Handler of Save Button - tag list is saved in csv or text file
        /// </summary>
        void BtSaveClick(object sender, EventArgs e)
        {
            // FilterIndex is 1-based: 1 is the CSV filter and 2 is the text filter. Both produce
            // the same comma-separated content.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (saveFileDialog1.FilterIndex == 1) // csv export
                    {
                        // The dialog's name already carries the extension, and the file the user
                        // chose is replaced, as the dialog said.
                        _rdFileStream = new StreamWriter(saveFileDialog1.FileName, false);
                    }
                    else if (saveFileDialog1.FilterIndex == 2) //text
                    {
                        _rdFileStream = new StreamWriter(saveFileDialog1.FileName, false);
                    }

                    // The writer is closed even when a write fails.
                    using (_rdFileStream)
                    {
                        _rdFileStream.Flush();
                        _rdFileStream.Write(DateTime.Now);

                        _rdFileStream.WriteLine();
                        // The totals are taken from the labels, so they match what is on screen
                        // when SAVE is pressed.
                        _rdFileStream.Write("Number of distinct tag read:" + lbl_SumDistTagRd.Text);
                        _rdFileStream.WriteLine();
                        _rdFileStream.Write("Number of tag read:" + lbl_SumTagRead.Text);
                        _rdFileStream.WriteLine();

                        _rdFileStream.WriteLine();
                        _rdFileStream.Write("TAG ID READ" + "," + "COUNT");
                        _rdFileStream.WriteLine();

                        // Each row is written as tag ID, comma, count, for example
                        // "E0040100ABCD,3".
                        foreach (ListViewItem lstViewItem in LstVTagRead.Items)
                        {
                            _rdFileStream.Write(lstViewItem.Text + "," + lstViewItem.SubItems[1].Text);
                            _rdFileStream.WriteLine();
                        }

                        _rdFileStream.Flush();
                        _rdFileStream.Close();
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message);
                }
            }
        }


        /// <summary>
        /// Event Handler of Inventory function
        /// Read all tag in tag field and display tag id witch count tag found
        /// </summary>
        void InventoryTimerTick(object sender, EventArgs e)
        {
            // The Stopwatch times only ReadTagID, so the speed covers the reader exchange and not
            // the UI redraw that follows.
            var watch = new Stopwatch();
            watch.Start();
            ReadTagID();
            watch.Stop();

            var elapsed = watch.Elapsed;

            // Average read speed for this tick only: reads counted by ReadTagID divided by the
            // seconds it took. Example: 1 read in 250 ms gives 4.00 tags/s. The call is timed
            // with a Stopwatch, which is fine enough to measure each exchange with the reader.
            _avgRdSpeed = _totalNbtagRead / ((elapsed.Seconds + (elapsed.Milliseconds / 1000.0f)));

            // 0 reads gives LowFreq (silence), 1–5 gives HighFreq and more than 5 gives
            // VeryHighFreq.
            if (_totalNbtagRead == 0)
            {
                _sndFreq = SoundFrequency.LowFreq;
            }
            else if (_totalNbtagRead <= 5 && _totalNbtagRead > 0)
            {
                _sndFreq = SoundFrequency.HighFreq;
            }
            else if (_totalNbtagRead > 5)
            {
                _sndFreq = SoundFrequency.VeryHighFreq;
            }

            Displayer();

            // The counter is reset after Displayer and before PlaySound, so each tick's speed and
            // beep level describe only that tick.
            _totalNbtagRead = 0;

            PlaySound();//if read state: we play the sound
        }


        void SoundTimerTick(object sender, EventArgs e)
        {
            PlaySound();
        }

        /// <summary>
        /// Play sound
        /// </summary>
        private void PlaySound()
        {
            // "{0:.00}" keeps two decimals with no leading zero, so 4.0 shows as "4.00" and 0.5 as
            // ".50".
            if (_avgRdSpeed > 0)
            {
                lbl_rdSpd.Text = string.Format("Read Speed: {0:.00} tags/s", _avgRdSpeed);
            }
            else
            {
                lbl_rdSpd.Text = "Read Speed: 0 tags/s";
            }

            switch (_sndFreq)
            {
                case SoundFrequency.LowFreq:
                    break;
                // HighFreq and VeryHighFreq both play the same inventory beep.
                case SoundFrequency.HighFreq:
                    _beepInventory.Play();
                    break;
                case SoundFrequency.VeryHighFreq:
                    _beepInventory.Play();
                    break;
            }

            _cptSound += 1;
        }

        /// <summary>
        /// Event Handler of form is closing
        /// </summary>
        void ReadIDFormClosing(object sender, CancelEventArgs e)
        {
            // Stops reading through the READ/STOP handler before the form closes, so the timers
            // are off and do not tick on a closing form.
            if (_btRdStatus == false)                   //if read button is in read state (we press on read button)
                BtReadClick(new object(), new EventArgs());
        }


        /// <summary>
        /// event handler of columnClick used to sort
        ///when user clic in the ColumnHeader of ListView
        /// </summary>
        void LstVTagReadColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The clicked column is stored before the range check, and Sort reads _column to pick
            // the comparer.
            _column = e.Column;
            if (e.Column == 1 || e.Column == 0)
            {
                _lstvwItem.Clear();

                foreach (ListViewItem lstViewItem in LstVTagRead.Items)
                {
                    _lstvwItem.Add(lstViewItem);
                }
                // When sorting fails, the status line shows "Sorting Error", the rows stay as they
                // were and the direction is not flipped.
                try
                {
                    Sort();
                }
                catch (Exception)
                {
                    lbl_TagFound.ForeColor = Color.Red;
                    lbl_TagFound.Text = "Sorting Error";
                    return;
                }

                // The rows are re-added in sorted order because the ListView is refilled from the
                // sorted copy rather than sorted in place.
                LstVTagRead.Items.Clear();

                foreach (ListViewItem lstViewItem in _lstvwItem)
                {
                    LstVTagRead.Items.Add(lstViewItem);
                }

                _sortDirectionAsc = !_sortDirectionAsc;
            }
        }

        void MenuItem1Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        ///
        /// Private method ReadTagID : Search tag in tag field, read tag and display tag id
        ///
        /// </summary>
        private void ReadTagID()
        {
            lbl_TagFound.Text = "";

            byte tagType;
            string tagId;

            try
            {
                // The reply's first byte is taken as the tag type and the remaining bytes as the
                // ID. Example: bytes 01 AB CD become "01ABCD", and removing the first two hex
                // characters leaves "ABCD".
                var pRet = _reader.Protocol("s");
                RFIDHelpers.CheckErrors(pRet);

                tagType = pRet[0];

                tagId = BitConverter.ToString(pRet).Replace("-", "");
                tagId = tagId.Substring(2, tagId.Length-2);
            }
            catch (Exception exp)
            {
                lbl_TagFound.Text = "";

                // The "No tag in the field" message is shown in blue and any other error in red;
                // the tick then counts no read.
                if (exp.Message.Equals("No tag in the field"))
                {
                    lbl_TagFound.ForeColor = Color.DeepSkyBlue;
                    lbl_TagFound.Text = exp.Message;
                }
                else
                {
                    lbl_TagFound.ForeColor = Color.Red;
                    lbl_TagFound.Text = exp.Message;
                }

                return;
            }
            
            // An ID must have more than two hex characters, which means at least two bytes after
            // the type byte.
            if (tagId.Length > 2)
            {
                //display tag type only if the option is checked
                if (checkBoxTagType.Checked)
                {
                    var tagTypeDesc = RFIDHelpers.GetTagType(tagType);

                    tagTypeDesc = tagTypeDesc + ": ";

                    tagId = tagTypeDesc + tagId;
                }

                ListViewItem lstViewItem = new ListViewItem();
                
                var isNewTag = true;
                
                lbl_TagFound.ForeColor = Color.Lime;
                lbl_TagFound.Text = "FOUND";
                lbl_TagFound.Refresh();
                _totalNbtagRead++;
                // Gives immediate feedback on the label; Displayer recomputes the same total from
                // _listTags later in the tick.
                lbl_SumTagRead.Text = (Convert.ToInt32(lbl_SumTagRead.Text) + 1).ToString();
                lstViewItem.Text = tagId;

                // Matching is by exact string; a known tag has its boxed count replaced with count
                // + 1.
                foreach (ArrayList tagInfos in _listTags)
                {
                    if (tagInfos[0].ToString() == tagId)
                    {
                        tagInfos[1] = (int) tagInfos[1] + 1;
                        isNewTag = false;
                        break;
                    }
                }

                if (isNewTag)
                {
                    // Only the first read of an ID plays the new-tag beep; later reads only raise
                    // its count.
                    _beepNewTag.Play();

                    var newTag = new ArrayList {tagId, 1};

                    _listTags.Add(newTag);
                }
            }
        }
    }
}
