using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HF_Demo;
using Microsoft.Win32;
using PsionRFIDDemo.ExecManager;
using Xunit;

namespace Tests
{
    public class DemoTests
    {
        /// <summary>
        /// Starts the demo the way its process would, by invoking its entry point on the calling UI
        /// thread. The call returns only when the entry point does, so queued steps must close the
        /// forms it shows, and Ui answers its message boxes.
        /// </summary>
        private static void RunDemo()
        {
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
        }

        [Fact]
        public void StartUp_refuses_another_device_a_second_copy_a_running_wedge_and_a_missing_driver()
        {
            // Each RunDemo below must stop at one start-up check and return once its message box
            // is answered. The four texts must appear in this order, one per run.
            Ui.Run(() =>
            {
                // An OEM string for another model is refused first. Ui.Oem is then put back so
                // that the later runs get past this check to the next one.
                Environment.SetEnvironmentVariable("WAP4_OEMINFO", "WAP4 7527");
                RunDemo();
                Environment.SetEnvironmentVariable("WAP4_OEMINFO", Ui.Oem);
                // While an AppExecutionManager holds the demo's own name, the demo reports that it
                // is already running. The using block releases the name before the next run.
                using (new AppExecutionManager("HF Demo"))
                    RunDemo();
                // The same check made with the keyboard wedge's name gives the wedge message
                // instead.
                using (new AppExecutionManager("HF Keyboard Wedge"))
                    RunDemo();
                // With the driver's registry key deleted, the last check fails. Reset writes the
                // key again before the next test.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\PsionTeklogix\RFIDDevice");
                RunDemo();
                Assert.Equal(new[]
                {
                    "This device is not a WAP4. It will not be able to start this demo. Please check and get the good installer. Current device is WAP4 7527",
                    "HF Demo already running",
                    "HF Keyboard Wedge is running, you should close it before to start the HF Demo",
                    "Please install the RFID driver CAB file before to execute the demo"
                }, Ui.Messages);
            });
        }

        [Fact]
        public void StartUp_opens_the_reader_then_shows_the_settings_and_the_main_screen()
        {
            Ui.Run(() =>
            {
                string version = null;
                // The first form that opens takes the first step and the second form takes the
                // second. This asserts the order: the settings form, closed through its first menu
                // item, comes before the main form.
                Ui.Dialogs(settings => Ui.Click(settings, "menuItem1"),
                           main =>
                           {
                               // Reads the firmware version through the private reader the main
                               // form holds, which shows that the demo opened the reader before
                               // its forms appeared.
                               version = Ui.Get<Psion.RFID.HF.Reader>(main, "_reader").GetVersion();
                               Ui.Click(main, "menuItem1");
                           });
                RunDemo();
                Assert.Equal("HF-SIM 1.00", version);
                Assert.Empty(Ui.Messages);
            });
        }
    
        /// <summary>
        /// Shows the form modelessly and pumps messages for 120 ms. Its load handlers run, and Ui's
        /// 50 ms watcher has time to mark the form as seen while no step is queued. Steps queued
        /// afterwards therefore go to the dialogs the form opens, not to the form itself.
        /// </summary>
        private static T Shown<T>(T form) where T : Form
        {
            form.Show();
            Ui.Pump(120);
            return form;
        }

        /// <summary>
        /// Returns the first-column text of each row in display order, used for checking sort order
        /// and console output.
        /// </summary>
        private static string[] Lines(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void Settings_writes_the_protocol_picked_to_register_0E_so_other_tags_are_not_read()
        {
            Ui.Run(() =>
            {
                var reader = Ui.OpenReader();
                var settings = Shown(new SettingsForm(reader));
                var protocols = Ui.Get<ComboBox>(settings, "comboBoxProtocol");
                Assert.Equal(new[] { "ALL", "ISO14443A", "ISO14443B", "ISO15693", "Felica" }, protocols.Items.Cast<string>());
                // Applying ISO15693 writes 0x10 to register 0x0E, which Reset leaves at 0xFF, and
                // closes and disposes the form.
                protocols.SelectedItem = "ISO15693";
                Ui.Click(settings, "buttonApply");
                Assert.True(settings.IsDisposed);
                Assert.Equal(0x10, reader.ReadEeprom(0x0E)[0]);

                // The first byte of a tag line is its type. Here it is 01 rather than 0x10, so the
                // new register value filters the tag out and the read finds nothing.
                Ui.Tags("01A1B2C3D4");
                var read = Shown(new ReadIDForm(reader));
                Ui.Call(read, "ReadTagID");
                Assert.Equal("No tag in the field", Ui.Get<Label>(read, "lbl_TagFound").Text);
                read.Close();

                // With the reader closed, Apply must show an error and leave the form open.
                reader.Close();
                settings = Shown(new SettingsForm(reader));
                Ui.Click(settings, "buttonApply");
                Ui.Pump(200);
                Assert.Equal(new[] { "The reader is not open" }, Ui.Messages);
                Assert.False(settings.IsDisposed);
                settings.Close();
            });
        }

        [Fact]
        public void Main_screen_opens_each_screen_and_comes_back_when_it_closes()
        {
            Ui.Run(() =>
            {
                var opened = new System.Collections.Generic.List<string>();
                var main = Shown(new MainForm(Ui.OpenReader()));
                foreach (var button in new[] { "buttonReadId", "buttonEeprom", "buttonHyperTerminal", "buttonScript", "buttonPlugIns", "buttonAbout" })
                {
                    // Each button gets one step, queued just before its click. The step records
                    // which form opened and closes it, so the click's handler returns and the next
                    // button can be pressed.
                    Ui.Dialogs(screen =>
                    {
                        opened.Add(screen.GetType().Name);
                        screen.Close();
                    });
                    Ui.Click(main, button);
                }
                Assert.Equal(new[] { "ReadIDForm", "EepromForm", "HyperTerminalForm", "ScriptForm", "PlugInsForm", "AboutForm" }, opened);
                // The main form must be visible again after the last screen closes.
                Assert.True(main.Visible);
                main.Close();
            });
        }

        [Fact]
        public void Read_ID_counts_reads_per_tag_sorts_clears_and_saves()
        {
            Ui.Run(() =>
            {
                // The field holds three lines, two of them the same tag, so the A1A1A1A1 tag is
                // read about twice as often as the other. The leading 01 and 10 are tag types and
                // are not part of the ID shown.
                Ui.Tags("01A1A1A1A1", "01A1A1A1A1", "10E0040102030405");
                var form = Shown(new ReadIDForm(Ui.OpenReader()));
                var list = Ui.Get<ListView>(form, "LstVTagRead");
                Ui.Click(form, "bt_read");
                Assert.Equal("STOP", Ui.Get<Button>(form, "bt_read").Text);
                // Reads keep coming while the button says STOP. Pumping lets them reach the list
                // and labels until at least nine have been counted.
                Ui.PumpUntil(() => int.Parse(Ui.Get<Label>(form, "lbl_SumTagRead").Text) >= 9);
                Ui.Click(form, "bt_read");
                Assert.Equal("READ", Ui.Get<Button>(form, "bt_read").Text);

                var counts = list.Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => int.Parse(i.SubItems[1].Text));
                Assert.Equal(new[] { "A1A1A1A1", "E0040102030405" }, counts.Keys.OrderBy(k => k));
                Assert.Equal(counts.Values.Sum().ToString(), Ui.Get<Label>(form, "lbl_SumTagRead").Text);
                Assert.Equal("2", Ui.Get<Label>(form, "lbl_SumDistTagRd").Text);
                // Allows a difference of up to two from an exact 2:1 ratio. Together with the nine
                // or more reads, this makes the counts differ. From E0 + A1 ≥ 9 and A1 ≤ 2·E0 + 2
                // we get E0 ≥ 3, and then A1 ≥ 2·E0 − 2 gives A1 − E0 ≥ 1. With nine reads, for
                // example, E0 is 3 and A1 is 6. The count-column sorts below rely on this.
                Assert.InRange(counts["A1A1A1A1"] - 2 * counts["E0040102030405"], -2, 2);
                Assert.Matches(@"^Read Speed: [0-9]*\.[0-9][0-9] tags/s$", Ui.Get<Label>(form, "lbl_rdSpd").Text);

                // The first click on the count column sorts ascending, putting the rarer E0 tag
                // first, and a second click reverses the order. The ID column then starts
                // ascending by text again, and its second click reverses that.
                Ui.Call(form, "LstVTagReadColumnClick", list, new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "E0040102030405", "A1A1A1A1" }, Lines(list));
                Ui.Call(form, "LstVTagReadColumnClick", list, new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "A1A1A1A1", "E0040102030405" }, Lines(list));
                Ui.Call(form, "LstVTagReadColumnClick", list, new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "A1A1A1A1", "E0040102030405" }, Lines(list));
                Ui.Call(form, "LstVTagReadColumnClick", list, new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "E0040102030405", "A1A1A1A1" }, Lines(list));

                var folder = Path.Combine(Ui.Dir, "saved");
                Directory.CreateDirectory(folder);
                var dialog = Ui.Get<SaveFileDialog>(form, "saveFileDialog1");
                // Saving the same name once with filter 1 and once with filter 2 must give exactly
                // one .csv and one .txt file. The csv holds the summary line and the txt holds the
                // ID,count table.
                Ui.Dialogs(Ui.SaveAs(dialog, Path.Combine(folder, "ids"), 1));
                Ui.Click(form, "bt_save");
                Ui.Dialogs(Ui.SaveAs(dialog, Path.Combine(folder, "ids"), 2));
                Ui.Click(form, "bt_save");
                var csv = File.ReadAllText(Directory.GetFiles(folder, "*.csv").Single());
                var txt = File.ReadAllText(Directory.GetFiles(folder, "*.txt").Single());
                Assert.Contains("Number of distinct tag read:2", csv);
                Assert.Contains("TAG ID READ,COUNT", txt);
                Assert.Contains("E0040102030405," + counts["E0040102030405"], txt);

                Ui.Click(form, "bt_clr");
                Assert.Empty(list.Items);
                Assert.Equal("0", Ui.Get<Label>(form, "lbl_SumTagRead").Text);

                // With the tag-type box checked, each ID is prefixed by its type name. Closing the
                // form while it is still reading must also reset the button to READ.
                Ui.Tags("10E0040102030405");
                Ui.Get<CheckBox>(form, "checkBoxTagType").Checked = true;
                Ui.Click(form, "bt_read");
                Ui.PumpUntil(() => list.Items.Count > 0);
                form.Close();
                Assert.Equal("ISO15693: E0040102030405", list.Items[0].Text);
                Assert.Equal("READ", Ui.Get<Button>(form, "bt_read").Text);
            });
        }

        [Fact]
        public void Eeprom_reads_all_registers_edits_by_hex_or_bits_reloads_applies_and_resets()
        {
            Ui.Run(() =>
            {
                var reader = Ui.OpenReader();
                // Written before the form opens, so the form's first load must show 0x33 for
                // register 0x1E.
                reader.WriteEeprom(0x1E, 0x33);
                var form = Shown(new EepromForm(reader));
                var elements = Ui.Get<ComboBox>(form, "comboBoxEepromElement");
                var value = Ui.Get<TextBox>(form, "textBoxValue");
                // Reads the eight bit boxes from bit 7 down to bit 0, so the string reads like the
                // binary value: 0x33 gives 00110011.
                Func<string> bits = () => string.Concat(Enumerable.Range(0, 8).Reverse()
                    .Select(i => Ui.Get<CheckBox>(form, "checkBoxBit" + i).Checked ? "1" : "0"));
                Assert.Equal(15, elements.Items.Count);

                elements.SelectedItem = "Rx Threshold";
                Assert.Equal("0x1E", Ui.Get<Label>(form, "labelRegisterValue").Text);
                Assert.Equal("33", value.Text);
                Assert.Equal("00110011", bits());
                Assert.Equal("Min3", Ui.Get<CheckBox>(form, "checkBoxBit0").Text);

                // Typing hex updates the boxes (0F becomes 00001111). Ticking bit 7 updates the
                // text (0x0F | 0x80 = 8F).
                value.Text = "0F";
                Assert.Equal("00001111", bits());
                Ui.Click(form, "checkBoxBit7");
                Assert.Equal("8F", value.Text);
                // Reload sets the editor to A5, not to the 0x33 stored in the register. The
                // register itself is unchanged until Apply writes the edited value.
                Ui.Click(form, "buttonReload");
                Assert.Equal("A5", value.Text);
                Assert.Equal("10100101", bits());
                Assert.Equal(0x33, reader.ReadEeprom(0x1E)[0]);

                Ui.Click(form, "buttonApply");
                Assert.Equal(0xA5, reader.ReadEeprom(0x1E)[0]);
                form.Close();
                Assert.Equal(new[] { "New setting applied", "Eeprom successfully modified" }, Ui.Messages);
            });
        }

        [Fact]
        public void Hyper_terminal_shows_replies_errors_in_red_and_a_history_of_ten()
        {
            Ui.Run(() =>
            {
                var form = Shown(new HyperTerminalForm(Ui.OpenReader()));
                var console = Ui.Get<ListView>(form, "lstVw_Cnsl");
                var command = Ui.Get<TextBox>(form, "txtbx_cmd");
                var data = Ui.Get<TextBox>(form, "txtbx_data");
                var history = Ui.Get<ComboBox>(form, "cbHistory");

                // wp with data 2041 returns the single byte 0x41. The console shows the echoed
                // command, the byte in hex, its ASCII character, and then the time taken as a
                // whole, nonzero number of milliseconds.
                command.Text = "wp";
                data.Text = "2041";
                Ui.Click(form, "bt_Run");
                Assert.Equal("> wp 2041", console.Items[0].Text);
                Assert.Equal("< (HEX): 41", console.Items[1].Text);
                Assert.Equal("< (ASCII): A ", console.Items[2].Text);
                Assert.Matches("^Command Executed in 0*[1-9][0-9]* ms$", console.Items[3].Text);

                // An empty command, and rp with the non-hex data ZZ, must each give a red reply
                // line right after the echoed command.
                foreach (var bad in new[] { "", "ZZ" })
                {
                    command.Text = bad == "" ? "" : "rp";
                    data.Text = bad;
                    Ui.Click(form, "bt_Run");
                    Assert.Equal(System.Drawing.Color.Red, console.Items[1].ForeColor);
                    Assert.StartsWith("< ", console.Items[1].Text);
                }

                // Eleven more runs, rp 00 up to rp 0A. The history holds ten entries with the
                // newest first, so rp 0A leads the list.
                for (var register = 0; register < 11; register++)
                {
                    command.Text = "rp";
                    data.Text = register.ToString("X2");
                    Ui.Click(form, "bt_Run");
                }
                Assert.Equal(10, history.Items.Count);
                Assert.Equal("rp 0A", history.Items[0]);
                // Picking a history entry splits it back into the command box and the data box.
                history.SelectedItem = "rp 03";
                Assert.Equal("rp", command.Text);
                Assert.Equal("03", data.Text);

                Ui.Click(form, "bt_clear");
                Assert.Empty(console.Items);
                form.Close();
            });
        }

        /// <summary>
        /// Writes a script file into the Scripts folder beside the built programs, wrapping the
        /// given task elements in the Name and ScriptDescription envelope. The script form lists
        /// the files in that folder.
        /// </summary>
        private static void WriteScript(string name, string tasks)
        {
            File.WriteAllText(Path.Combine(Ui.Bin, "Scripts", name + ".xml"),
                "<Script><Name>" + name + "</Name><ScriptDescription>test</ScriptDescription><Tasks>" + tasks + "</Tasks></Script>");
        }

        /// <summary>
        /// Selects and focuses the named script row and picks the display format by index. It sets
        /// whether an error stops the run, runs the script and returns the console lines it
        /// produced.
        /// </summary>
        private static string[] RunScript(ScriptForm form, string name, int format, bool stopAfterError)
        {
            var scripts = Ui.Get<ListView>(form, "lstVw_Scripts");
            var item = scripts.Items.Cast<ListViewItem>().Single(i => i.Text == name);
            item.Selected = true;
            item.Focused = true;
            Ui.Get<ComboBox>(form, "comboBoxDisplayFormat").SelectedIndex = format;
            Ui.Get<CheckBox>(form, "checkBoxStopAfterException").Checked = stopAfterError;
            Ui.Click(form, "bt_Run");
            return Lines(Ui.Get<ListView>(form, "lstVw_Cnsl"));
        }

        [Fact]
        public void Script_runs_the_listed_scripts_step_by_step_with_checks_chaining_and_formats()
        {
            Ui.Run(() =>
            {
                // Reset leaves register 0x0E at 0xFF, so rp 0E returns FF. Two hex characters
                // against the four in FFFF fails the length check, and FF against 0x fails the
                // value check. Chained takes the previous reply, the version HF-SIM 1.00, and
                // strips two leading and eight trailing characters to leave "-". It appends that
                // character's hex code 2D to data 20, giving wp 202D.
                WriteScript("Checks",
                    "<SingleTask><Name>Length</Name><Command>rp</Command><Data>0E</Data><ReturnValue>FFFF</ReturnValue><LengthCheck>true</LengthCheck></SingleTask>" +
                    "<SingleTask><Name>Value</Name><Command>rp</Command><Data>0E</Data><ReturnValue>0x</ReturnValue><ReturnValueCheck>true</ReturnValueCheck></SingleTask>" +
                    "<SingleTask><Name>Version</Name><Command>v</Command></SingleTask>" +
                    "<SingleTask><Name>Chained</Name><Command>wp</Command><Data>20</Data><UsePreviousValue>true</UsePreviousValue><StripLead>2</StripLead><StripTrail>8</StripTrail></SingleTask>");
                Ui.Tags("01A1B2C3D4");
                try
                {
                    var form = Shown(new ScriptForm(Ui.OpenReader()));
                    var listed = Lines(Ui.Get<ListView>(form, "lstVw_Scripts"));
                    Assert.Equal(new[] { "Checks", "Protocol check" }, listed.OrderBy(n => n));

                    // Removes timings and RX[n] counters so that two runs of the same script can
                    // be compared as text.
                    Func<string[], string> timeless = lines => System.Text.RegularExpressions.Regex.Replace(string.Join("\n", lines), "[0-9]+ ms|RX\\[[0-9]+\\]", "");
                    // The shipped Protocol check script must run with no error lines and give the
                    // same output each time.
                    var first = RunScript(form, "Protocol check", 0, true);
                    Assert.Equal(timeless(first), timeless(RunScript(form, "Protocol check", 0, true)));
                    Assert.Contains("TX > wp 0EFF", first);
                    Assert.Equal("******** End Of Script ********", first.Last());
                    Assert.DoesNotContain(first, l => l.StartsWith("< "));

                    // With stop-after-error set, the failed length check ends the run before the
                    // Value task.
                    var stopped = RunScript(form, "Checks", 0, true);
                    Assert.Contains("< Response Lgth [2] != from script [4]", stopped);
                    Assert.DoesNotContain("** Value **", stopped);

                    // Without stop-after-error, every task runs. Format index 2 shows each reply
                    // in both hex and ASCII, and index 1 shows ASCII only.
                    var all = RunScript(form, "Checks", 2, false);
                    Assert.Contains("< Return Value [FF] != from script [0x]", all);
                    Assert.Contains("TX > wp 202D", all);
                    Assert.Contains(all, l => l.StartsWith("RX[") && l.EndsWith("HEX < 2D "));
                    Assert.Contains(all, l => l.StartsWith("RX[") && l.EndsWith("ASCII< - "));

                    var ascii = RunScript(form, "Checks", 1, false);
                    Assert.DoesNotContain(ascii, l => l.Contains("HEX <"));
                    Assert.Contains(ascii, l => l.EndsWith("ASCII< HF-SIM 1.00 "));
                    form.Close();
                }
                finally
                {
                    // Bin is shared, and Reset does not clean its Scripts folder. The file is
                    // removed even when an assertion fails, so later runs list only the shipped
                    // scripts.
                    File.Delete(Path.Combine(Ui.Bin, "Scripts", "Checks.xml"));
                }
            });
        }

        [Fact]
        public void Plug_ins_are_listed_and_launch_runs_the_selected_one_on_the_reader()
        {
            Ui.Run(() =>
            {
                var form = Shown(new PlugInsForm(Ui.OpenReader()));
                var list = Ui.Get<ListView>(form, "lv_plugIns");
                var status = Ui.Get<Label>(form, "_lbPlugIns");
                // The first plug-in listed is the Tag ID plug-in, shown with its key and version.
                Assert.Equal(new[] { "Tag ID", "1.0" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("Plug-ins loaded", status.Text);
                list.Items[0].Selected = true;

                // The plug-in shows the selected tag's reply from its second byte on, so this tag
                // line gives the single message 04C0FFEE.
                Ui.Tags("0104C0FFEE");
                Ui.Click(form, "bt_Launch");
                Assert.Equal("Execution succeeded", status.Text);
                Assert.Equal(new[] { "04C0FFEE" }, Ui.Messages);

                // An empty tags file leaves no tag in the field. The plug-in then throws, and the
                // status turns red.
                Ui.Tags();
                Ui.Click(form, "bt_Launch");
                Assert.Equal(System.Drawing.Color.Red, status.ForeColor);
                form.Close();
            });
        }

        [Fact]
        public void About_shows_the_versions_and_save_appends_them_to_a_text_file()
        {
            Ui.Run(() =>
            {
                var form = Shown(new AboutForm(Ui.OpenReader()));
                var texts = new[] { "lbl_AppName", "lbl_vers", "lbl_rdrFirmwInfo", "lbl_Module", "lbl_DriverVersion" }
                    .Select(l => Ui.Get<Label>(form, l).Text).ToArray();
                Assert.Equal(new[] { "HF_Demo", "Version: 1.0", "Firmware Vers.: HF-SIM 1.00", "Module: HF-M1", "Driver Vers.: 1.0.0" }, texts);
                // Deleted first because Ui.Dir lasts for the whole test process and the About save
                // appends to the file.
                var path = Path.Combine(Ui.Dir, "about");
                File.Delete(path + ".txt");
                var dialog = Ui.Get<SaveFileDialog>(form, "saveFileDialog1");
                Ui.Dialogs(Ui.SaveAs(dialog, path, 1), Ui.SaveAs(dialog, path, 1));
                Ui.Click(form, "bt_save");
                Ui.Click(form, "bt_save");
                // The second save is to the file the first one wrote: the dialog asks to replace it.
                Assert.StartsWith("\"" + path + ".txt\"", Ui.Messages.Single());
                var saved = Directory.GetFiles(Ui.Dir, "about*").Single();
                var lines = File.ReadAllLines(saved);
                // Two READER INFO headers show that the second save added to the file rather than
                // replacing it.
                Assert.Equal(2, lines.Count(l => l == "** READER INFO"));
                Assert.Contains("Firmware Vers.: HF-SIM 1.00", lines);
                form.Close();
            });
        }

        [Fact]
        public void Reader_replies_are_checked_and_tag_types_named()
        {
            // These helpers need no UI thread. A lone N or ? status byte maps to its own error and
            // an empty reply maps to a communication error. N followed by data passes, and so does
            // a lone A.
            Assert.Equal("No tag in the field", Assert.Throws<Exception>(() => RFIDHelpers.CheckErrors(new[] { (byte)'N' })).Message);
            Assert.Equal("Communication error", Assert.Throws<Exception>(() => RFIDHelpers.CheckErrors(new byte[0])).Message);
            Assert.Equal("Unknown command", Assert.Throws<Exception>(() => RFIDHelpers.CheckErrors(new[] { (byte)'?' })).Message);
            RFIDHelpers.CheckErrors(new byte[] { 0x4E, 0x01 });
            RFIDHelpers.CheckErrors(new byte[] { 0x41 });
            Assert.Equal("ISO15693", RFIDHelpers.GetTagType(0x10));
            Assert.Equal("Felica", RFIDHelpers.GetTagType(0x08));
            // An odd number of hex digits cannot form whole bytes, so the conversion throws.
            Assert.Throws<ArgumentException>(() => "ABC".ConvertHexStringToByteArray());
        }
    }
}
