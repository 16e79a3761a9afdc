/*
 * Exercises the keyboard wedge end to end: start-up checks, the main window's reader status, the
 * profile editor, barcode trigger bits in the registry, the scan service, the settings tree, the
 * About box and exit. Most tests run inside RunWedge, build fresh KWSettings with Settings(), save
 * profiles with SaveProfiles before creating a window with Window(), then drive controls by name
 * and check texts, saved XML files, registry values and trigger consumers. Windows is static state
 * shared by these helpers: every MainWindow a test creates is added to it, so RunWedge can disarm
 * its triggers and dispose its notification afterwards. Press asks for a trigger press by
 * appending its name to a triggers file, and samples the scan pop-up on a background thread while
 * it waits.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using HF_Wedge;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using PsionRFIDDemo.ExecManager;
using PsionTeklogix.Keyboard;
using PsionTeklogix.Trigger;
using Xunit;

namespace Tests
{
    public class WedgeTests
    {
        /// <summary>
        /// Trigger ID of KEY_90. The profile-editor test expects the editor's "Scan" choice to save
        /// this ID, and the consumer checks look it up.
        /// </summary>
        private static readonly uint ScanTrigger = Keyboard.TranslateToTriggerID(Key.KEY_90);
        /// <summary>
        /// Static, so every test in the class shares it; RunWedge empties it after each test.
        /// </summary>
        private static readonly List<MainWindow> Windows = new List<MainWindow>();

        /// <summary>
        /// Runs a test of the wedge; the triggers it armed are disarmed and its notifications
        /// removed after it.
        /// </summary>
        private static void RunWedge(Action test)
        {
            Ui.Run(() =>
            {
                try
                {
                    test();
                }
                finally
                {
                    // This loop sits in finally, so it runs for each registered window even when
                    // an assertion inside test() throws.
                    foreach (var window in Windows)
                    {
                        Ui.Call(window, "DisarmTriggers");
                        Ui.Get<Notification>(window, "_notifyIconWm").Dispose();
                    }
                    // The list is static, so without this the next test would disarm and dispose
                    // the same windows again.
                    Windows.Clear();
                }
            });
        }

        private static KWSettings Settings()
        {
            // A new instance on each call, so settings changed by one test never reach another.
            // AppPath is the folder where the tests write KWSettings.xml and read the Profiles
            // folder.
            return new KWSettings { AppPath = Ui.Bin };
        }

        private static MainWindow Window(KWSettings settings)
        {
            var window = new MainWindow(settings, true);
            // The window is registered before Show, so cleanup still reaches it if showing or the
            // wait below throws.
            Windows.Add(window);
            window.Show();
            Ui.Pump(120);
            return window;
        }

        private static ScanProfile.Action Action(ReadType read, DisplayType display, char prefix, char suffix)
        {
            // Prefix and suffix live in the nested fieldSizeAndChars object, not on the action
            // itself. The scan test expects a '\0' prefix to come out as a vk 0x00 down/up pair.
            var action = new ScanProfile.Action { ReadType = read, Display = display };
            action.fieldSizeAndChars.PrefixChar = prefix;
            action.fieldSizeAndChars.SuffixChar = suffix;
            return action;
        }

        private static void SaveProfiles(params ScanProfile[] profiles)
        {
            // Windows created after this call are expected to load these profiles. This is how the
            // service and scan tests get a profile without going through the editor.
            ProfileEditorForm.SerializeScanProfiles(profiles.ToList());
        }

        private static ScanProfile Profile(string name, Key trigger, bool barcode, params ScanProfile.Action[] actions)
        {
            // TriggerID holds the translated trigger ID, not the Key. With no actions passed, the
            // profile gets an empty action list.
            return new ScanProfile
            {
                ProfileName = name,
                TriggerID = Keyboard.TranslateToTriggerID(trigger),
                SupportBarcode = barcode,
                Actions = actions.ToList()
            };
        }

        private static int RegistryTriggers()
        {
            // There is no null check, so a missing key or Triggers value ends the test with an
            // exception instead of a number. The cast to int expects the value to be stored as a
            // 32-bit integer.
            using (var key = Registry.LocalMachine.OpenSubKey(@"Drivers\BuiltIn\BarCodeReader\Settings"))
                return (int)key.GetValue("Triggers");
        }

        private static ArrayList Consumers(uint trigger)
        {
            // GetAssociatedConsumers fills the list passed in. The tests read its entries as
            // strings and expect profile names such as "RFID".
            var consumers = new ArrayList();
            new TriggerControl().GetAssociatedConsumers(trigger, consumers);
            return consumers;
        }

        private static void RunWedgeProgram()
        {
            // Invoke with null arguments works only when the entry point takes no parameters. The
            // call is synchronous, so each call is one whole start-up attempt.
            typeof(MainWindow).Assembly.EntryPoint.Invoke(null, null);
        }

        [Fact]
        public void StartUp_checks_the_device_and_other_copies_and_reads_its_settings()
        {
            RunWedge(() =>
            {
                // The start-up check rejects this device string, as the first expected message
                // shows. It is restored right after the run so that later runs get past this
                // check.
                Environment.SetEnvironmentVariable("WAP4_OEMINFO", "WAP4 7527");
                RunWedgeProgram();
                Environment.SetEnvironmentVariable("WAP4_OEMINFO", Ui.Oem);
                // Each run happens while only its own named execution manager exists. The second
                // run therefore meets the demo check and the third meets the already-running
                // check.
                using (new AppExecutionManager("HF Demo"))
                    RunWedgeProgram();
                using (new AppExecutionManager("HF Keyboard Wedge"))
                    RunWedgeProgram();
                // Three start-up attempts are expected to give these three texts, in this order.
                Assert.Equal(new[]
                {
                    "This device is not a WAP4. It will not be able to start this demo. Please check and get the good installer. Current device is WAP4 7527",
                    "HF Demo is running, you should close it before to start the HF Keyboard Wedge",
                    "HF Keyboard Wedge already running"
                }, Ui.Messages);

                var settings = Settings();
                settings.DisplaySetting.ScanResultTime = 700;
                // The file is written into AppPath before the fourth run, which is expected to
                // load ScanResultTime 700 from it rather than a default.
                using (var file = File.Create(Path.Combine(Ui.Bin, "KWSettings.xml")))
                    new XmlSerializer(typeof(KWSettings)).Serialize(file, settings);
                var read = 0;
                // The callback reads the settings the opened window loaded, then clicks exit; the
                // exit confirmation text is checked below.
                Ui.Dialogs(window =>
                {
                    read = Ui.Get<KWSettings>(window, "_kwSettings").DisplaySetting.ScanResultTime;
                    Ui.Click(window, "bt_exit");
                });
                RunWedgeProgram();
                Assert.Equal(700, read);
                Assert.Equal("Are you sure you want to exit program?", Ui.Messages.Last());
            });
        }

        [Fact]
        public void StartUp_with_AutoConnect_goes_straight_to_a_running_service_hidden()
        {
            RunWedge(() =>
            {
                // A profile must exist first; the service test shows that without one the service
                // refuses to start.
                SaveProfiles(Profile("RFID", Key.KEY_90, true, Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'a', 'b')));
                var settings = Settings();
                settings.AutoConnect = true;
                // Built directly rather than through Window(), which would call Show, and added to
                // Windows by hand for cleanup. It is expected to stay hidden with the service
                // already on, without any button click.
                var window = new MainWindow(settings, true);
                Windows.Add(window);
                Ui.Pump(300);
                Assert.False(window.Visible);
                Assert.True(Ui.Get<bool>(window, "_wedgeStatus"));
                Assert.Equal("STOP SERVICE", Ui.Get<Button>(window, "bt_Connect").Text);
                Assert.Equal("Wedge Active", Ui.Get<Notification>(window, "_notifyIconWm").Text);
            });
        }

        [Fact]
        public void Main_window_shows_the_reader_status_and_its_errors()
        {
            RunWedge(() =>
            {
                // With the driver's registry key present, the status is green and the connect
                // button is enabled.
                var window = Window(Settings());
                Assert.Equal(System.Drawing.Color.LightGreen, Ui.Get<PictureBox>(window, "ReaderStatusImage").BackColor);
                Assert.True(Ui.Get<Button>(window, "bt_Connect").Enabled);

                // Deleting this tree before building a second window makes that window report the
                // missing driver: coral status, a disabled connect button and three error lines,
                // the last one empty.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\PsionTeklogix\RFIDDevice");
                window = Window(Settings());
                Assert.Equal(System.Drawing.Color.LightCoral, Ui.Get<PictureBox>(window, "ReaderStatusImage").BackColor);
                Assert.False(Ui.Get<Button>(window, "bt_Connect").Enabled);
                Assert.Equal(new[] { "->Reader Error(s):", "Please install the RFID driver CAB file before to execute the demo", "" },
                             Ui.Get<ListBox>(window, "lstBx_err").Items.Cast<string>());
            });
        }

        private static Action<Form> PressKey(char key)
        {
            // Builds a callback that names the dialog's PressChar_KeyPress handler, with the
            // dialog as sender and a KeyPressEventArgs for the key, in place of the user typing
            // it.
            return dialog => Ui.Call(dialog, "PressChar_KeyPress", dialog, new KeyPressEventArgs(key));
        }

        /// <summary>
        /// Adds a profile on that trigger with one decimal action, prefix Enter and suffix 'Z'.
        /// </summary>
        private static void AddProfile(Form editor, string trigger)
        {
            // The four callbacks are listed in the order the dialogs open: the profile form, the
            // action form from bt_AddAction, then the key captures for bt_AddPrffx and bt_AddSffx,
            // which receive '\r' and 'Z'.
            Ui.Dialogs(profile =>
            {
                Ui.Get<ComboBox>(profile, "cbBox_TrigButt").SelectedItem = trigger;
                Ui.Get<ComboBox>(profile, "cb_barcodeOption").SelectedItem = "RFID only";
                Ui.Click(profile, "bt_AddAction");
                Ui.Click(profile, "bt_Ok");
            }, action =>
            {
                // Index 1 is expected to be Decimal; the profile-editor test reads it back from
                // the saved file as DisplayType.Decimal.
                Ui.Get<ComboBox>(action, "cbBox_DisplayType").SelectedIndex = 1;
                Ui.Click(action, "bt_AddPrffx");
                Ui.Click(action, "bt_AddSffx");
                // '\r' is labelled RETURN rather than shown as the character itself.
                Assert.Equal("RETURN", Ui.Get<Label>(action, "lbl_prfx").Text);
                Assert.Equal("Z", Ui.Get<Label>(action, "lbl_sfx").Text);
                Ui.Click(action, "bt_Ok");
            }, PressKey('\r'), PressKey('Z'));
            // The callbacks above handle the dialogs that this click opens.
            Ui.Click(editor, "bt_Add");
        }

        [Fact]
        public void Profile_editor_adds_three_profiles_edits_removes_and_writes_them_and_rearms_the_triggers()
        {
            RunWedge(() =>
            {
                var window = Window(Settings());
                // Answers No to texts starting with "Barcode" and Yes to every other text, so
                // removal confirmations are accepted and barcode-support prompts are declined.
                Ui.Answer = text => text.StartsWith("Barcode") ? DialogResult.No : DialogResult.Yes;
                Ui.Dialogs(editorDialog =>
                {
                    var editor = editorDialog;
                    var rows = Ui.Get<ListView>(editor, "listView1");
                    // Three profiles on three different triggers; the editor names them RFID,
                    // RFID2 and RFID3 in that order.
                    AddProfile(editor, "Scan");
                    AddProfile(editor, "Grip Trigger");
                    AddProfile(editor, "L. Side Scan");
                    // A fourth add is expected to be refused with the "All profiles are already
                    // created" message, which leaves three rows.
                    Ui.Click(editor, "bt_Add");
                    Assert.Equal(new[] { "RFID", "RFID2", "RFID3" }, rows.Items.Cast<ListViewItem>().Select(r => r.Text));
                    // SubItems[2] holds the trigger name of each row.
                    Assert.Equal("Grip Trigger", rows.Items[1].SubItems[2].Text);

                    // Edit: a changed prefix is dropped by Cancel; two actions added, then removed together.
                    rows.Items[0].Selected = true;
                    // Used for both bt_AddAction clicks, so both new actions become CUSTOM.
                    Action<Form> custom = action =>
                    {
                        Ui.Get<ComboBox>(action, "cbBox_RdType").SelectedItem = "CUSTOM";
                        Ui.Click(action, "bt_Ok");
                    };
                    // The callbacks cover, in order, the profile form, the form for editing action
                    // 0, PressKey('Q') for its prefix, and then custom once for each added action.
                    Ui.Dialogs(profile =>
                    {
                        var actions = Ui.Get<ListView>(profile, "listView1");
                        actions.Items[0].Selected = true;
                        Ui.Click(profile, "bt_EditAction");
                        Assert.Equal("RETURN", actions.Items[0].SubItems[1].Text);
                        Ui.Click(profile, "bt_AddAction");
                        Ui.Click(profile, "bt_AddAction");
                        Assert.Equal(new[] { "READ_ID", "CUSTOM", "CUSTOM" }, actions.Items.Cast<ListViewItem>().Select(r => r.Text));
                        // Row 0 is still selected from the edit, so it is deselected first;
                        // otherwise the removal would take READ_ID too.
                        actions.Items[0].Selected = false;
                        actions.Items[1].Selected = true;
                        actions.Items[2].Selected = true;
                        Ui.Click(profile, "bt_Rmv");
                        Assert.Equal(new[] { "READ_ID" }, actions.Items.Cast<ListViewItem>().Select(r => r.Text));
                        Ui.Click(profile, "bt_Ok");
                    }, action =>
                    {
                        Ui.Click(action, "bt_AddPrffx");
                        Assert.Equal("Q", Ui.Get<Label>(action, "lbl_prfx").Text);
                        Ui.Click(action, "bt_Exit");
                    }, PressKey('Q'), custom, custom);
                    Ui.Click(editor, "bt_Edit");
                    Assert.Equal("RFID", rows.Items[0].Text);
                    // The actions column lists each action's read type with leading spaces; only
                    // READ_ID is left after the removal.
                    Assert.Equal("   READ_ID", rows.Items[0].SubItems[1].Text);

                    rows.Items[0].Selected = false;
                    rows.Items[1].Selected = true;
                    rows.Items[2].Selected = true;
                    // Same pattern as for actions: with row 0 deselected, only RFID2 and RFID3 are
                    // removed.
                    Ui.Click(editor, "bt_rmv");
                    Assert.Equal(new[] { "RFID" }, rows.Items.Cast<ListViewItem>().Select(r => r.Text));
                    Ui.Click(editor, "bt_OK");
                });
                // The editor opens from bt_profile. Its OK is expected to write the profile files
                // and re-arm the triggers, as the checks below show.
                Ui.Click(window, "bt_profile");

                var files = Directory.GetFiles(Path.Combine(Ui.Bin, "Profiles"));
                // Only RFID.xml is left, so the files of the removed profiles are gone as well.
                Assert.Equal(new[] { "RFID.xml" }, files.Select(Path.GetFileName));
                using (var file = File.OpenRead(files[0]))
                {
                    // The saved file keeps the choices made in AddProfile: the Scan trigger, RFID
                    // only (no barcode), and one Decimal READ_ID action with prefix '\r' and
                    // suffix 'Z'.
                    var saved = (ScanProfile)new XmlSerializer(typeof(ScanProfile)).Deserialize(file);
                    Assert.Equal(ScanTrigger, saved.TriggerID);
                    Assert.False(saved.SupportBarcode);
                    Assert.Equal(new[] { ReadType.READ_ID }, saved.Actions.Select(a => a.ReadType).ToArray());
                    Assert.Equal(DisplayType.Decimal, saved.Actions[0].Display);
                    Assert.Equal('\r', saved.Actions[0].fieldSizeAndChars.PrefixChar);
                    Assert.Equal('Z', saved.Actions[0].fieldSizeAndChars.SuffixChar);
                }
                Assert.Equal(new[] { "RFID" }, Consumers(ScanTrigger).Cast<string>());
                // The KEY_91 trigger is expected to have no consumer after the removals.
                Assert.Empty(Consumers(Keyboard.TranslateToTriggerID(Key.KEY_91)));
                // Distinct keeps the first occurrence of each text, so Take(2) checks the order in
                // which the two kinds of message first appeared.
                Assert.Equal(new[] { "All profiles are already created. Please edit them.", "Are you sure you want to remove action?" },
                             Ui.Messages.Distinct().Take(2));

                // Removing every profile removes their files.
                SaveProfiles(Profile("RFID", Key.KEY_90, true), Profile("RFID2", Key.KEY_91, true));
                // A fresh window loads the two saved profiles, so the editor opens with two rows.
                window = Window(Settings());
                Ui.Dialogs(editor =>
                {
                    foreach (ListViewItem row in Ui.Get<ListView>(editor, "listView1").Items)
                        row.Selected = true;
                    Ui.Click(editor, "bt_rmv");
                    Ui.Click(editor, "bt_OK");
                });
                Ui.Click(window, "bt_profile");
                Assert.Empty(Directory.GetFiles(Path.Combine(Ui.Bin, "Profiles")));
            });
        }

        [Fact]
        public void Barcode_support_off_on_a_scan_trigger_clears_its_bit_in_the_registry_and_asks_for_a_reboot()
        {
            RunWedge(() =>
            {
                // RFID is on KEY_95 without barcode support and RFID2 is on KEY_90 with it; only
                // the first is expected to change the registry.
                SaveProfiles(Profile("RFID", Key.KEY_95, false, Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'a', 'b')),
                             Profile("RFID2", Key.KEY_90, true, Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'a', 'b')));
                // Every prompt is answered No, so the reboot is declined and the window keeps
                // running.
                Ui.Answer = text => DialogResult.No;
                Window(Settings());
                // 7936 is 0x1F00, which has the 0x0800 bit set, so the XOR clears that bit: 7936 ^
                // 0x0800 = 5888.
                Assert.Equal(7936 ^ 0x0800, RegistryTriggers());
                Assert.StartsWith("Barcode support has been modified on RFID Scan Profile. A reboot is necessary", Ui.Messages.Single());

                // A second window with the same profiles finds the bit already cleared and adds no
                // message.
                Window(Settings());
                Assert.Single(Ui.Messages);

                // A second profile without barcode support on the same trigger keeps its bit cleared.
                SaveProfiles(Profile("RFID3", Key.KEY_95, false, Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'a', 'b')),
                             Profile("RFID4", Key.KEY_95, false, Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'a', 'b')));
                // Two profiles without barcode support on one trigger still give one cleared bit.
                // The registry already matches, so no new message appears.
                Window(Settings());
                Assert.Equal(7936 ^ 0x0800, RegistryTriggers());
                Assert.Single(Ui.Messages);
            });
        }

        [Fact]
        public void Service_starts_only_with_a_profile_hides_the_window_and_stops()
        {
            RunWedge(() =>
            {
                var window = Window(Settings());
                // With no profile, the click only shows the message and the button keeps its START
                // SERVICE label.
                Ui.Click(window, "bt_Connect");
                Assert.Equal(new[] { "Create firstly a scan profile " }, Ui.Messages);
                Assert.Equal("START SERVICE", Ui.Get<Button>(window, "bt_Connect").Text);

                SaveProfiles(Profile("RFID", Key.KEY_90, true, Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'a', 'b')));
                // The window created after the profile is saved is expected to pick that profile
                // up.
                window = Window(Settings());
                var notification = Ui.Get<Notification>(window, "_notifyIconWm");
                Assert.Equal("Wedge Deactivated", notification.Text);
                Ui.Click(window, "bt_Connect");
                // Starting hides the main window and opens the reader. The second click below
                // reverses the notification text, the button label and the reader state.
                Assert.False(window.Visible);
                Assert.Equal("Wedge Active", notification.Text);
                Assert.Equal("STOP SERVICE", Ui.Get<Button>(window, "bt_Connect").Text);
                Assert.True(Ui.Get<Psion.RFID.HF.Reader>(window, "_reader").IsOpen);

                Ui.Click(window, "bt_Connect");
                Assert.Equal("Wedge Deactivated", notification.Text);
                Assert.Equal("START SERVICE", Ui.Get<Button>(window, "bt_Connect").Text);
                Assert.False(Ui.Get<Psion.RFID.HF.Reader>(window, "_reader").IsOpen);
            });
        }

        /// <summary>
        /// Presses the trigger and collects what the scan's pop-up shows until the keys stop coming.
        /// </summary>
        private static List<string> Press(string trigger, int keys)
        {
            // Texts are queued only when they differ from the last one queued, so a text that
            // stays on screen across many samples is recorded once, in the order seen.
            var shown = new ConcurrentQueue<string>();
            var done = false;
            // The sampler polls every 5 ms while the calling thread waits below, so short-lived
            // pop-ups are caught even though the wait does not look at them.
            var sampler = new Thread(() =>
            {
                while (!done)
                {
                    try
                    {
                        // ToList copies the visible DisplayForm instances before they are read.
                        // InvalidOperationException, which enumerating Application.OpenForms
                        // throws when forms open or close meanwhile, is ignored, and the next pass
                        // tries again.
                        foreach (var form in Application.OpenForms.OfType<DisplayForm>().Where(f => f.Visible).ToList())
                        {
                            var text = form._txtMessage.Text;
                            if (shown.LastOrDefault() != text)
                                shown.Enqueue(text);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    Thread.Sleep(5);
                }
            });
            sampler.Start();
            // The trigger name is appended as one line. The wait ends only when that file is gone
            // and the key count reaches the keys argument, so with keys 0 only the file's removal
            // matters.
            File.AppendAllText(Path.Combine(Ui.Dir, "triggers"), trigger + "\n");
            Ui.PumpUntil(() => !File.Exists(Path.Combine(Ui.Dir, "triggers")) && Ui.Keys().Length >= keys);
            Ui.Pump(300);
            // done is set only after the wait. Join makes sure the sampler has stopped before its
            // queue is read.
            done = true;
            sampler.Join();
            return shown.ToList();
        }

        [Fact]
        public void Scan_types_prefix_value_and_suffix_in_each_format_and_shows_no_tag_and_custom()
        {
            RunWedge(() =>
            {
                // One scan runs four actions in order: hexadecimal with prefix 'A' and an Enter
                // suffix, decimal with a '\0' prefix and a Tab suffix, switched decimal in
                // brackets, and a CUSTOM action.
                SaveProfiles(Profile("RFID", Key.KEY_90, true,
                    Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'A', '\r'),
                    Action(ReadType.READ_ID, DisplayType.Decimal, '\0', '\t'),
                    Action(ReadType.READ_ID, DisplayType.SwitchDecimal, '[', ']'),
                    Action(ReadType.CUSTOM, DisplayType.Hexadecimal, 'x', 'y')));
                var settings = Settings();
                settings.DisplaySetting.ScanResultTime = 300;
                var window = Window(settings);
                Ui.Click(window, "bt_Connect");

                // Hexadecimal types A1B2C3D4, which is the tag string without its first two
                // characters. Decimal gives 0xA1B2C3D4 = 2712847316, and switched decimal reverses
                // the bytes: 0xD4C3B2A1 = 3569595041.
                Ui.Tags("01A1B2C3D4");
                // 37 keys: 1 + 8 + 2 for hexadecimal, 2 + 10 + 2 for decimal, and 1 + 10 + 1 for
                // switched decimal; the CUSTOM action types nothing.
                var shown = Press("Scan", 37);
                Func<string, IEnumerable<string>> chars = text => text.Select(c => "char " + c);
                // Printable prefix and suffix characters are typed as chars, while Enter, Tab and
                // '\0' go out as virtual-key down/up pairs 0x0D, 0x09 and 0x00.
                var expected = new[] { "char A" }.Concat(chars("A1B2C3D4")).Concat(new[] { "vk 0x0D down", "vk 0x0D up" })
                    .Concat(new[] { "vk 0x00 down", "vk 0x00 up" }).Concat(chars("2712847316")).Concat(new[] { "vk 0x09 down", "vk 0x09 up" })
                    .Concat(new[] { "char [" }).Concat(chars("3569595041")).Concat(new[] { "char ]" });
                Assert.Equal(expected, Ui.Keys());
                // The pop-up shows the prefix joined to the hex value spaced in pairs, the decimal
                // value bare, and the switched value in brackets; the CUSTOM action shows only its
                // message.
                Assert.Contains("AA1 B2 C3 D4", shown);
                Assert.Contains("2712847316", shown);
                Assert.Contains("[3569595041]", shown);
                Assert.Contains("Custom action is not implemented", shown);

                Ui.Tags();
                // With no tag the pop-up reports it and no key is typed, so the key list still
                // equals expected.
                shown = Press("Scan", 0);
                Assert.Contains("No tag in the field", shown);
                Assert.Equal(expected, Ui.Keys());

                // No profile uses Grip Trigger here, so pressing it types nothing.
                Press("Grip Trigger", 0);
                Assert.Equal(expected, Ui.Keys());
            });
        }

        [Fact]
        public void General_settings_step_and_toggle_on_Enter_are_saved_on_close_and_AutoConnect_writes_the_shortcut()
        {
            RunWedge(() =>
            {
                var window = Window(Settings());
                var shortcut = Path.Combine(Ui.Dir, "StartUp", "HF_Wedge.lnk");
                // Selects the second-level node whose Tag equals tag and sends Enter to the tree's
                // key handler that many times. Single fails the test if no node, or more than one
                // node, carries that tag.
                Action<Form, string, int> enter = (form, tag, times) =>
                {
                    var tree = Ui.Get<TreeView>(form, "treeView1");
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => (string)n.Tag == tag);
                    for (var i = 0; i < times; i++)
                        Ui.Call(form, "TreeView1KeyDown", tree, new KeyEventArgs(Keys.Enter));
                };
                Ui.Dialogs(form =>
                {
                    // One Enter toggles each on/off setting and leaves Scan Result Time at 300.
                    // Five Enters leave Delay Before Sending at 100.
                    enter(form, "Scan Result:", 1);
                    enter(form, "Scan Result Time:", 1);
                    enter(form, "Scan Indicator:", 1);
                    enter(form, "Delay Before Sending:", 5);
                    enter(form, "Bad Scan Beep:", 1);
                    enter(form, "Good Scan Beep:", 1);
                    enter(form, "AutomaticallyConnect:", 1);
                    Assert.Equal("Delay Before Sending:100 (ms)", Ui.Get<TreeView>(form, "treeView1").Nodes[0].Nodes[3].Text);
                    // menuItem1 closes the form, and the settings are expected in KWSettings.xml
                    // afterwards.
                    Ui.Click(form, "menuItem1");
                });
                Ui.Click(window, "bt_settings");

                KWSettings saved;
                using (var file = File.OpenRead(Path.Combine(Ui.Bin, "KWSettings.xml")))
                    saved = (KWSettings)new XmlSerializer(typeof(KWSettings)).Deserialize(file);
                Assert.False(saved.DisplaySetting.ScanResult);
                Assert.Equal(300, saved.DisplaySetting.ScanResultTime);
                Assert.False(saved.DisplaySetting.ScanIndicator);
                Assert.Equal(100, saved.DisplaySetting.DelayBeforeSending);
                Assert.False(saved.SoundSetting.BadScanBeep);
                Assert.False(saved.SoundSetting.GoodScanBeep);
                Assert.True(saved.AutoConnect);
                // Turning AutoConnect on writes a StartUp shortcut whose text ends with the quoted
                // exe path.
                Assert.EndsWith("HF_Wedge.exe\"", File.ReadAllText(shortcut));

                Ui.Dialogs(form =>
                {
                    // A second toggle turns AutoConnect off, which is expected to delete the
                    // shortcut.
                    enter(form, "AutomaticallyConnect:", 1);
                    Ui.Click(form, "menuItem1");
                });
                Ui.Click(window, "bt_settings");
                Assert.False(File.Exists(shortcut));
            });
        }

        [Fact]
        public void About_shows_the_versions_and_save_appends_them_to_a_text_file()
        {
            RunWedge(() =>
            {
                // The firmware string passed in is shown after "Firmware Vers.:"; the other labels
                // are expected to come from the program and the driver.
                var form = new AboutForm("HF-SIM 1.00");
                form.Show();
                Ui.Pump(120);
                var texts = new[] { "lbl_AppName", "lbl_vers", "lbl_rdrFirmwInfo", "lbl_Module", "lbl_DriverVersion" }
                    .Select(l => Ui.Get<Label>(form, l).Text);
                Assert.Equal(new[] { "HF_Wedge", "Version: 1.0", "Firmware Vers.: HF-SIM 1.00", "Module: HF-M1", "Driver Vers.: 1.0.0" }, texts);
                var path = Path.Combine(Ui.Dir, "wedge-about");
                var dialog = Ui.Get<SaveFileDialog>(form, "saveFileDialog1");
                // Two saves go to the same path. The expected single file, path plus ".txt", holds
                // the driver-info header twice, so each save appends.
                Ui.Dialogs(Ui.SaveAs(dialog, path, 1), Ui.SaveAs(dialog, path, 1));
                Ui.Click(form, "bt_save");
                Ui.Click(form, "bt_save");
                var lines = File.ReadAllLines(path + ".txt");
                Assert.Equal(2, lines.Count(l => l == "** RFID DRIVER INFO"));
                Assert.Contains("Driver Vers.: 1.0.0", lines);
            });
        }

        [Fact]
        public void Exit_asks_then_closes_the_reader_disarms_the_triggers_and_removes_the_notification()
        {
            RunWedge(() =>
            {
                SaveProfiles(Profile("RFID", Key.KEY_90, true, Action(ReadType.READ_ID, DisplayType.Hexadecimal, 'a', 'b')));
                var window = Window(Settings());
                var notification = Ui.Get<Notification>(window, "_notifyIconWm");
                Ui.Click(window, "bt_Connect");
                // Starting the service hid the window, so it is shown again before bt_exit is
                // clicked.
                window.Show();
                Ui.Answer = text => DialogResult.No;
                // Answering No keeps everything as it was: the window stays alive and RFID stays
                // bound to the trigger.
                Ui.Click(window, "bt_exit");
                Assert.False(window.IsDisposed);
                Assert.Equal(new[] { "RFID" }, Consumers(ScanTrigger).Cast<string>());

                Ui.Answer = text => DialogResult.Yes;
                // Answering Yes is expected to close the window and the reader, remove the trigger
                // binding and hide the notification. The prompt appears once per click.
                Ui.Click(window, "bt_exit");
                Assert.Equal(2, Ui.Messages.Count(m => m == "Are you sure you want to exit program?"));
                Assert.True(window.IsDisposed);
                Assert.False(Ui.Get<Psion.RFID.HF.Reader>(window, "_reader").IsOpen);
                Assert.Empty(Consumers(ScanTrigger));
                Assert.False(notification.Visible);
            });
        }

        [Fact]
        public void Key_labels_and_hex_spacing()
        {
            // getCharKey takes the char by ref. The tab character comes back as the name TAB, and
            // 'k' comes back as itself.
            var key = '\t';
            Assert.Equal("TAB", PsionRFIDDemo.CommonFunctions.getCharKey(ref key));
            key = 'k';
            Assert.Equal("k", PsionRFIDDemo.CommonFunctions.getCharKey(ref key));
            // A space goes after every two characters, and an odd last character stays alone, so
            // "01A2B" becomes "01 A2 B".
            var hex = "01A2B";
            PsionRFIDDemo.CommonFunctions.addWhiteSpaceInHexaString(ref hex);
            Assert.Equal("01 A2 B", hex);
            // The expected value starts at 7936 and XORs out 0x0100 and 0x0200 for the two
            // profiles without barcode support, with nothing taken out for the KEY_94 profile,
            // which supports barcodes. This test creates no window, so it runs outside RunWedge.
            Assert.Equal(7936 ^ 0x0100 ^ 0x0200, BarcodeTriggersSupport.GetIndepScanCodesFromScanProfiles(new List<ScanProfile>
            {
                Profile("RFID", Key.KEY_90, false), Profile("RFID2", Key.KEY_91, false), Profile("RFID3", Key.KEY_94, true)
            }));
        }
    }
}
