/*
 * Loads XML-serialized scripts from a Scripts folder next to the assembly, lists them, and on SEND
 * runs the selected script's tasks in order against the reader through Protocol. Each task sends
 * its hex data, checks the reply for reader errors and, optionally, against an expected value and
 * length, then logs what was sent and received. A task may append part of the previous reply to
 * its own data before it is sent. Output lines are buffered in _lines and appear in the console
 * list only when ShowPrint rebuilds it. On load, RetrieveScripts must run before
 * LoadDetectedScripts, which displays what it found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Psion.RFID.HF;

namespace HF_Demo
{
  public sealed class ScriptForm : Form
    {
        readonly Reader _reader;

        /// <summary>
        /// Kept in the same order as the rows of lstVw_Scripts, so a row index is also an index
        /// into this list.
        /// </summary>
        readonly List<Script> _detectedScripts;
        /// <summary>
        /// Starts as an empty Script and keeps its previous value whenever LoadSelectedScript fails
        /// or finds no selection.
        /// </summary>
        Script            _currentScript;

        /// <summary >
        ///   Clean up any resources being used.
        /// </summary >
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary >
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary >
        void InitializeComponent()
        {
            mainMenu1 = new MainMenu();
            menuItem1 = new MenuItem();
            bt_Run = new Button();
            lstVw_Scripts = new ListView();
            col_script = new ColumnHeader();
            col_desc = new ColumnHeader();
            lstVw_Cnsl = new ListView();
            columnHeader1 = new ColumnHeader();
            comboBoxDisplayFormat = new ComboBox();
            checkBoxStopAfterException = new CheckBox();
            SuspendLayout();
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(menuItem1);
            // 
            // menuItem1
            // 
            menuItem1.Text = "Close";
            menuItem1.Click += MenuItem1Click;
            // 
            // bt_Run
            // 
            bt_Run.BackColor = Color.Silver;
            bt_Run.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            bt_Run.Location = new Point(115, 87);
            bt_Run.Name = "bt_Run";
            bt_Run.Size = new Size(122, 45);
            bt_Run.TabIndex = 3;
            bt_Run.Text = "SEND";
            bt_Run.Click += BtRunClick;
            // 
            // lstVw_Scripts
            // 
            lstVw_Scripts.Columns.Add(col_script);
            lstVw_Scripts.Columns.Add(col_desc);
            lstVw_Scripts.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            lstVw_Scripts.FullRowSelect = true;
            lstVw_Scripts.Location = new Point(3, 3);
            lstVw_Scripts.Name = "lstVw_Scripts";
            lstVw_Scripts.Size = new Size(234, 78);
            lstVw_Scripts.TabIndex = 2;
            lstVw_Scripts.View = View.Details;
            lstVw_Scripts.SelectedIndexChanged += LstVwScriptsSelectedIndexChanged;
            // 
            // col_script
            // 
            col_script.Text = "Detected Script";
            col_script.Width = 115;
            // 
            // col_desc
            // 
            col_desc.Text = "Description";
            col_desc.Width = 332;
            // 
            // lstVw_Cnsl
            // 
            lstVw_Cnsl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstVw_Cnsl.Columns.Add(columnHeader1);
            lstVw_Cnsl.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            lstVw_Cnsl.Location = new Point(3, 138);
            lstVw_Cnsl.Name = "lstVw_Cnsl";
            lstVw_Cnsl.Size = new Size(234, 127);
            lstVw_Cnsl.TabIndex = 23;
            lstVw_Cnsl.View = View.Details;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "";
            columnHeader1.Width = 200;
            // 
            // comboBoxDisplayFormat
            // 
            comboBoxDisplayFormat.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            comboBoxDisplayFormat.Items.Add("HEX");
            comboBoxDisplayFormat.Items.Add("ASCII");
            comboBoxDisplayFormat.Items.Add("HEX+ASCII");
            comboBoxDisplayFormat.Location = new Point(9, 87);
            comboBoxDisplayFormat.Name = "comboBoxDisplayFormat";
            comboBoxDisplayFormat.Size = new Size(100, 19);
            comboBoxDisplayFormat.TabIndex = 24;
            // 
            // checkBoxStopAfterException
            // 
            checkBoxStopAfterException.BackColor = Color.Gainsboro;
            checkBoxStopAfterException.Checked = true;
            checkBoxStopAfterException.CheckState = CheckState.Checked;
            checkBoxStopAfterException.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            checkBoxStopAfterException.Location = new Point(9, 112);
            checkBoxStopAfterException.Name = "checkBoxStopAfterException";
            checkBoxStopAfterException.Size = new Size(100, 20);
            checkBoxStopAfterException.TabIndex = 25;
            checkBoxStopAfterException.Text = "Stop after error";
            // 
            // ScriptForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(240, 268);
            Controls.Add(checkBoxStopAfterException);
            Controls.Add(comboBoxDisplayFormat);
            Controls.Add(lstVw_Scripts);
            Controls.Add(lstVw_Cnsl);
            Controls.Add(bt_Run);
            Menu = mainMenu1;
            Name = "ScriptForm";
            Text = "Script";
            Load += ScriptFormLoad;
            ResumeLayout(false);
        }

        IContainer components;
        MainMenu mainMenu1;
        MenuItem menuItem1;
        Button bt_Run;
        ListView lstVw_Scripts;
        ColumnHeader col_script;
        ColumnHeader col_desc;
        ListView lstVw_Cnsl;
        ColumnHeader columnHeader1;
        ComboBox comboBoxDisplayFormat;
        CheckBox checkBoxStopAfterException;

        public ScriptForm(Reader reader)
        {
            InitializeComponent();
            // The main menu is disposed on devices where Device.IsWM is false.
            if(!Device.IsWM)
            {
                mainMenu1.Dispose();
            }
            Height = Screen.PrimaryScreen.WorkingArea.Height;

            _detectedScripts = new List<Script>();
            _currentScript    = new Script();
            _reader           = reader;
            // Index 0 is HEX; RunTask reads this index to choose which reply formats to print.
            comboBoxDisplayFormat.SelectedIndex = 0;
        }

        public void LoadSelectedScript()
        {
            try
            {
                // With no row ever focused, FocusedItem is null, so this throws and the catch
                // below reports a loading error.
                if(lstVw_Scripts.FocusedItem.Focused)
                {
                    _currentScript = _detectedScripts[lstVw_Scripts.FocusedItem.Index];
                }
                else
                {
                    PrintLine("< No Script Selected", Color.Red);
                }
            }
            catch(Exception)
            {
                PrintLine("< Error While Loading Script", Color.Red);
            }
        }

        public void RetrieveScripts()
        {
            try
            {
                // One serializer is built and reused for every file in the folder.
                XmlSerializer serializer = new XmlSerializer(typeof(Script));
                string scriptFolderPath = IOHelpers.ApplicationPath + "/Scripts";
                try
                {
                    var scriptDirInfo = new DirectoryInfo(scriptFolderPath);
                    var scriptFiles = scriptDirInfo.GetFiles("*.xml");
                    foreach(var scriptFile in scriptFiles)
                    {
                        // A file that does not deserialize is reported and skipped; the files
                        // after it are still read.
                        try
                        {
                            using (var stream = new FileStream(scriptFile.FullName, FileMode.Open))
                            {
                                _detectedScripts.Add((Script)serializer.Deserialize(stream));
                                stream.Close();
                            }
                        }
                        catch(Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Reached when the folder itself cannot be opened or listed; no scripts are
                    // added.
                    MessageBox.Show(ex.Message);

                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// The counter i tracks the row just added, which assumes the list view starts empty; that
        /// holds because only the form's Load handler calls this.
        /// </summary>
        public void LoadDetectedScripts()
        {
            int i = 0;
            foreach(Script s in _detectedScripts)
            {
                lstVw_Scripts.Items.Add(new ListViewItem(s.Name));
                lstVw_Scripts.Items[i].SubItems.Add(s.ScriptDescription);
                ++i;
            }
        }

        /// <summary>
        /// Throws EvaluateException on a mismatch, which RunTask's general catch logs. Both sides
        /// are lowercased and 'x' in the expected value matches any character. For example,
        /// expected "90XX" accepts "9012", but "9112" fails at index 1. The value check runs before
        /// the length check.
        /// </summary>
        void resultChecker(Script.SingleTask t, string readerReturnValue)
        {
            string expectedValue = t.ReturnValue.ToLower( );
            string actualValue = readerReturnValue.ToLower( );
            if (t.ReturnValueCheck && t.ReturnValue.Where((t1, i) => expectedValue[i] != 'x' && expectedValue[i] != actualValue[i]).Any( ))
            {
                throw new EvaluateException(string.Format("Return Value [{0}] != from script [{1}]",
                                            readerReturnValue, t.ReturnValue));
            }

            if (t.LengthCheck &&
                expectedValue.Length != actualValue.Length)
            {
                throw new EvaluateException(string.Format("Response Lgth [{0}] != from script [{1}]",
                                            actualValue.Length, expectedValue.Length));
            }
        }

        /// <summary>
        /// Returns the reply as a hex string. When an error is caught and "Stop after error" is
        /// unchecked, the return value is whatever result held: empty if the failure came before
        /// the reply was converted, or the reply's hex if only resultChecker failed.
        /// </summary>
        string RunTask(Script.SingleTask t)
        {
            PrintLine("TX > " + t.Command + " " + t.Data, Color.FromArgb(0, 140, 24));
            string result = string.Empty;
            try
            {
                if(t.Command.Equals(""))
                {
                    throw new Exception("Empty Cmd not allowed");

                }
                var cmdByteArr = t.Data.ConvertHexStringToByteArray();
                var reader_stopWatch = new Stopwatch();
                reader_stopWatch.Start();
                byte[] retVal = _reader.Protocol(t.Command, cmdByteArr);
                reader_stopWatch.Stop(); 
                // Runs before any conversion, so an error it raises leaves result empty.
                RFIDHelpers.CheckErrors(retVal);
                result = retVal.ConvertByteArrayToHexString();
                string asciiResult = ConvertHelpers.HexConvertToString(retVal, "");
                // ReturnValueHexFormat chooses whether the expected value is compared with the hex
                // or the ASCII form of the reply.
                resultChecker(t, t.ReturnValueHexFormat?result:asciiResult);
                // SelectedIndex 1 prints ASCII only and 2 prints both; the elapsed time is padded
                // to three digits, so 7 ms shows as "RX[007]".
                if (comboBoxDisplayFormat.SelectedIndex == 0 || comboBoxDisplayFormat.SelectedIndex == 2)
                {
                    PrintLine(String.Format("RX[{1:000}] HEX < {0} ", result, reader_stopWatch.ElapsedMilliseconds)
                        , Color.RoyalBlue);
                }
                if (comboBoxDisplayFormat.SelectedIndex == 1 || comboBoxDisplayFormat.SelectedIndex == 2)
                {
                    PrintLine(String.Format("RX[{1:000}]ASCII< {0} ", asciiResult, reader_stopWatch.ElapsedMilliseconds)
                        , Color.RoyalBlue);
                }

               

            }
            catch(InvalidCastException ex)
            {
                PrintLine("< " + ex.Message, Color.Red);
                PrintLine("Should be hexadecimal value [0..9A..F]", Color.OrangeRed);
                if(checkBoxStopAfterException.Checked)
                {
                    // Rethrowing makes the loop in BtRunClick stop at this task.
                    throw;
                }
            }
            catch(Exception ex)
            {
                PrintLine("< " + ex.Message, Color.Red);
                if(checkBoxStopAfterException.Checked)
                {
                    throw;
                }
            }
            return result;
        }

        void BtRunClick(object sender, EventArgs e)
        {
            Clear();
            var script_stopWatch = new Stopwatch();
            LoadSelectedScript();

            // The run ends here, before the start banner, when the script has no tasks.
            if(_currentScript.Tasks.Count == 0)
            {
                PrintLine("< WARN.: No Tasks Detected in Script", Color.Orange);
                ShowPrint();
                return;
            }
            var resultString = string.Empty;
            PrintLine("***** Starting '" + _currentScript.Name + "' script *****", Color.Yellow,
                      Color.DarkGray);
            ShowPrint();
            script_stopWatch.Start();
            for(int i = 0; i < _currentScript.Tasks.Count; ++i)
            {
                // The step's own data, put back once the step has run with a chained value.
                var stepData = _currentScript.Tasks[i].Data;
                PrintLine("** " + _currentScript.Tasks[i].Name + " **", Color.Black, Color.LightGray);
                if(!_currentScript.Tasks[i].TaskDescription.Equals("") && !_currentScript.Tasks[i].TaskDescription.Equals("No desc."))
                {
                    PrintLine(_currentScript.Tasks[i].TaskDescription, Color.Gray);
                }
                // A skipped task leaves resultString unchanged, so a later chaining task uses the
                // reply of the last task that did run.
                if(_currentScript.Tasks[i].Command == "" || _currentScript.Tasks[i].Command == " ")
                {
                    PrintLine("< WARN: No Command detected.", Color.DarkOrange);
                    continue;
                }
                // The first task never chains, since there is no previous reply yet.
                if(i > 0)
                {
                    if(_currentScript.Tasks[i].UsePreviousValue)
                    {
                        // Strip counts are in bytes, and each byte is two hex characters.
                        int lead = _currentScript.Tasks[i].StripLead * 2;
                        int trail = _currentScript.Tasks[i].StripTrail * 2;

                        if (resultString != "")
                        {
                            // A strip larger than the reply would make Substring throw, so the
                            // whole run ends here, showing its lines without the end banner.
                            if (lead + trail > resultString.Length)
                            {
                                PrintLine("StripLead/Trail Value Too High", System.Drawing.Color.Red);
                                ShowPrint();
                                return;
                            }
                            // For example, reply "A1B2C3D4" with StripLead 1 and StripTrail 1
                            // gives lead 2 and trail 2, so Substring(2, 4) yields "B2C3".
                            string stripped = resultString.Substring(lead, resultString.Length - lead - trail);
                            // Appended for this run only: the step's own data is put back after it.
                            _currentScript.Tasks[i].Data += stripped;

                        }
                        else
                        {
                            PrintLine("WARN: Prev. task return val. empty", System.Drawing.Color.DarkOrange);
                        }
                    }
                }
                try
                {
                // RunTask throws only when "Stop after error" is checked, and that ends the loop.
                // The finally block still restores the task's data.
                resultString = RunTask(_currentScript.Tasks[i]);
                }
                catch(Exception)
                {
                    break;  
                }
                finally
                {
                    _currentScript.Tasks[i].Data = stepData;
                }
            }
            script_stopWatch.Stop();
            // Index 1 places the timing line directly after the start banner when
            // LoadSelectedScript printed nothing before it.
            InsertPrintLine(1,String.Format("*** Script Executed in {0:000} ms"
                , script_stopWatch.ElapsedMilliseconds)
                , Color.White, Color.DarkGray);
            PrintLine("******** End Of Script ********", Color.White, Color.DarkGray);
            ShowPrint();
            return;
        }

        /// <summary>
        /// One buffered console entry with its colors, which ShowPrint copies onto a list view row.
        /// </summary>
        class Line
        {
            public string Message;
            public Color  ForeColor = Color.Black;
            public Color  BackColor = Color.White;
        }

        /// <summary>
        /// Filled by the PrintLine overloads and InsertPrintLine. Nothing reaches the screen until
        /// ShowPrint runs.
        /// </summary>
        readonly List<Line> _lines = new List<Line>();

        /// <summary>
        /// Empties both the buffer and the visible console, so each run starts with a blank log.
        /// </summary>
        void Clear()
        {
            _lines.Clear();
            lstVw_Cnsl.Items.Clear();
            lstVw_Cnsl.Refresh();
            return;
        }

        void PrintLine(string message)
        {
            PrintLine(message, Color.Black, Color.White);
        }

        void PrintLine(string message, Color foreColor)
        {
            PrintLine(message, foreColor, Color.White);
        }

        void PrintLine(string message, Color foreColor, Color backColor)
        {
            _lines.Add(new Line
                       {
                           Message   = message,
                           ForeColor = foreColor,
                           BackColor = backColor
                       });
            return;
        }

        /// <summary>
        /// Lets a line be placed after later lines were already added, such as the total run time
        /// above the task output.
        /// </summary>
        void InsertPrintLine(int index, string message, Color foreColor, Color backColor)
        {
            _lines.Insert(index, new Line() {
                Message   = message,
                ForeColor = foreColor,
                BackColor = backColor
            });
            return;
        }

        /// <summary>
        /// Rebuilds the whole console from the buffer on each call and refreshes after every row,
        /// so the rows appear one by one.
        /// </summary>
        void ShowPrint()
        {
            lstVw_Cnsl.Items.Clear();
            foreach(var line in _lines)
            {
                lstVw_Cnsl.Items.Add(new ListViewItem(line.Message));
                lstVw_Cnsl.Items[lstVw_Cnsl.Items.Count - 1].ForeColor = line.ForeColor;
                lstVw_Cnsl.Items[lstVw_Cnsl.Items.Count - 1].BackColor = line.BackColor;
                lstVw_Cnsl.Refresh();
            }
            return;
        }

        /// <summary>
        /// RetrieveScripts fills _detectedScripts before LoadDetectedScripts turns it into rows.
        /// </summary>
        void ScriptFormLoad(object sender, System.EventArgs e)
        {
            RetrieveScripts();
            LoadDetectedScripts();
        }

        void LstVwScriptsSelectedIndexChanged(object sender, System.EventArgs e)
        {
            bt_Run.Enabled = true;
        }

        void MenuItem1Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
