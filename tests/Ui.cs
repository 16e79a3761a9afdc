using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Psion.RFID;
using Psion.RFID.HF;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The stand-in device for the tests: its state folder and registry, and one UI thread on which
    /// each test runs, answering the message boxes and dialogs that the programs open.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// The OEM string the demo accepts as its device. Reset restores it before each test.
        /// </summary>
        public const string Oem = "WAP4 7528";
        /// <summary>
        /// A new folder for each test process, deleted when the process exits. Files in it persist
        /// from test to test, and Reset deletes only the ones it names.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "wap4-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder of the built programs, which holds Scripts, Profiles and KWSettings.xml.
        /// </summary>
        public static readonly string Bin = Path.GetDirectoryName(typeof(HF_Wedge.MainWindow).Assembly.Location);

        /// <summary>The texts of the message boxes shown during the test.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>The button pressed on a message box, by its text: Yes, or OK where there is no Yes.</summary>
        public static Func<string, DialogResult> Answer;

        /// <summary>
        /// Steps for forms that have not opened yet. AnswerDialogs takes one for each new form, in
        /// order.
        /// </summary>
        private static readonly Queue<Action<Form>> Steps = new Queue<Action<Form>>();
        /// <summary>
        /// After this time AnswerDialogs closes every open form. It is MaxValue whenever no test is
        /// running.
        /// </summary>
        private static DateTime _deadline = DateTime.MaxValue;
        /// <summary>
        /// The first exception thrown by a step. Steps run from posted callbacks, so Run rethrows
        /// it once the test body has returned.
        /// </summary>
        private static Exception _stepError;
        /// <summary>
        /// Forms already handled, so that each form is answered once each time it is shown.
        /// </summary>
        private static readonly HashSet<Form> Seen = new HashSet<Form>();
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Directory.CreateDirectory(Dir);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Dir, true);
            Environment.SetEnvironmentVariable("WAP4_DIR", Dir);
            // Mono keeps its emulated registry under this path, so the keys written by Reset and
            // the programs stay inside the test folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", Path.Combine(Bin, "alsa.conf"));
            // The timer and every form are created on this one thread. The timer therefore ticks
            // only while a test pumps messages or a modal dialog runs its own message loop.
            var thread = new Thread(() =>
            {
                // Exceptions that escape UI event handlers are recorded as messages instead of
                // being lost, so tests that check Messages fail on them.
                Application.ThreadException += (sender, e) => Messages.Add("Unhandled: " + e.Exception);
                var watcher = new System.Windows.Forms.Timer { Interval = 50 };
                watcher.Tick += AnswerDialogs;
                watcher.Start();
                foreach (var work in Work.GetConsumingEnumerable())
                    work();
            }) { IsBackground = true };
            // Windows Forms dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs a test on the UI thread, on a device in its first state.
        /// </summary>
        public static void Run(Action test)
        {
            // Set on the UI thread and read here only after done has been signalled.
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try
                    {
                        Reset();
                        // The 60 s limit is enforced by AnswerDialogs, which closes the forms and
                        // records Timed out, and it falls inside the caller's 90 s wait.
                        _deadline = DateTime.Now.AddSeconds(60);
                        test();
                        // A failed step closed its dialog and let the test go on. Its error is
                        // raised here, so the test fails even if its own assertions passed.
                        if (_stepError != null)
                            ExceptionDispatchInfo.Capture(_stepError).Throw();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        _deadline = DateTime.MaxValue;
                        // Disposes whatever the test left open, so the next test starts with no
                        // forms for AnswerDialogs to find.
                        foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                            form.Dispose();
                        done.Set();
                    }
                });
                // If the UI thread never finishes, the messages collected so far show which
                // dialogs it got to.
                if (!done.Wait(TimeSpan.FromSeconds(90)))
                    throw new TimeoutException("The test did not end: " + string.Join(" | ", Messages));
            }
            // Rethrown with its original stack trace, so the failing assertion is reported.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static void Reset()
        {
            Messages.Clear();
            Steps.Clear();
            _stepError = null;
            Seen.Clear();
            // Every message box is answered Yes unless a test sets another answer.
            Answer = text => DialogResult.Yes;
            Environment.SetEnvironmentVariable("WAP4_OEMINFO", Oem);
            // Deletes the previous test's tags, triggers and keys files. With no tags file, the
            // field starts empty.
            foreach (var file in new[] { "tags", "triggers", "keys" })
                File.Delete(Path.Combine(Dir, file));
            foreach (var folder in new[] { Path.Combine(Dir, "StartUp"), Path.Combine(Bin, "Profiles") })
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            File.Delete(Path.Combine(Bin, "KWSettings.xml"));
            // The driver registry the demo checks at start-up, holding the module and version that
            // the About screen shows. One test deletes this key to make start-up fail.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\PsionTeklogix\RFIDDevice"))
            {
                key.SetValue("Module", "HF-M1");
                key.SetValue("DllVersion", "1.0.0");
                key.SetValue("ComPort", 5);
            }
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\PsionMiritix\RFIDDevice"))
            {
                key.SetValue("Module", "HF-M1");
                key.SetValue("DllVersion", "1.0.0");
            }
            using (var key = Registry.LocalMachine.CreateSubKey(@"Drivers\BuiltIn\BarCodeReader\Settings"))
                key.SetValue("Triggers", 7936);
            // Sets register 0x0E back to 0xFF. The settings test changes it, and the script test's
            // checks expect FF.
            using (var reader = OpenReader())
                reader.WriteEeprom(0x0E, 0xFF);
        }

        /// <summary>
        /// The reader on the driver's port, as the programs open it.
        /// </summary>
        public static SerialReader OpenReader()
        {
            // Enables the driver, then opens COM5, which matches the ComPort value Reset writes.
            // The caller owns the returned reader.
            new RFIDDriver().Enable();
            var reader = new SerialReader();
            reader.Open("COM5", 115200);
            return reader;
        }

        /// <summary>
        /// Each line is one tag in the simulated field, written in hex with its type byte first.
        /// Calling with no lines leaves the field empty.
        /// </summary>
        public static void Tags(params string[] lines)
        {
            File.WriteAllLines(Path.Combine(Dir, "tags"), lines);
        }

        /// <summary>
        /// Returns the lines in the keys file, or an empty array if the file does not exist.
        /// </summary>
        public static string[] Keys()
        {
            var path = Path.Combine(Dir, "keys");
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        /// <summary>
        /// Each form other than a message box that opens from now on gets the next step, in order.
        /// </summary>
        public static void Dialogs(params Action<Form>[] steps)
        {
            // Only AnswerDialogs takes steps off the queue, so they must be queued before the
            // click or call that opens the form.
            foreach (var step in steps)
                Steps.Enqueue(step);
        }

        /// <summary>
        /// A step for a file dialog: saves to path with the filter of that index (from 1).
        /// </summary>
        public static Action<Form> SaveAs(FileDialog dialog, string path, int filterIndex)
        {
            // The form argument is ignored. The step works on the dialog object through private
            // members of Mono's FileDialog: it selects the filter at index minus one, types the
            // path and presses Save as a user would.
            return form =>
            {
                Get<ComboBox>(dialog, "fileTypeComboBox").SelectedIndex = filterIndex - 1;
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Call(dialog, "OnClickOpenSaveButton", dialog, EventArgs.Empty);
            };
        }

        public static void Pump(int milliseconds)
        {
            // Handles pending messages every 5 ms for the given time, which is when timers, the
            // dialog watcher among them, get to tick.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void PumpUntil(Func<bool> condition)
        {
            // Pumps in 20 ms slices until the condition holds, and fails the test after 15 s.
            var end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out");
                Pump(20);
            }
        }

        /// <summary>
        /// Runs on each 50 ms tick. It answers every newly shown message box and gives every other
        /// newly shown form the next queued step.
        /// </summary>
        private static void AnswerDialogs(object sender, EventArgs e)
        {
            // A test stuck in a dialog it did not expect: closing every form ends it.
            if (DateTime.Now > _deadline)
            {
                // Reset first so that this rescue runs only once per test.
                _deadline = DateTime.MaxValue;
                Messages.Add("Timed out");
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    form.Close();
                Application.ExitThread();
            }
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Skips hidden forms, balloon windows and forms already handled while they stay
                // shown.
                if (!form.Visible || form.GetType().Name == "BalloonWindow" || !Seen.Add(form))
                    continue;
                var dialog = form;
                // A dialog shown again (file dialogs are) is answered again.
                dialog.VisibleChanged += (s, a) => Seen.Remove(dialog);
                if (dialog.GetType().Name == "MessageBoxForm")
                {
                    // Mono's message box keeps its text and its buttons in these private fields.
                    var text = Get<string>(dialog, "msgbox_text");
                    Messages.Add(text);
                    var answer = Answer(text);
                    var buttons = Get<Button[]>(dialog, "buttons").Where(b => b != null).ToList();
                    // Presses the button whose text, without its & mnemonic, matches the answer's
                    // name. Otherwise it presses the first button, so a box with only OK still
                    // closes when the answer is Yes.
                    var button = buttons.FirstOrDefault(b => b.Text.Replace("&", "") == answer.ToString()) ?? buttons[0];
                    // The click runs after this tick handler returns, not inside it.
                    dialog.BeginInvoke(new Action(button.PerformClick));
                }
                else if (Steps.Count > 0)
                {
                    // A form seen while the queue is empty is only marked as seen. It gets a later
                    // step only if it is hidden and shown again.
                    var step = Steps.Dequeue();
                    dialog.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            step(dialog);
                        }
                        catch (Exception error)
                        {
                            // Closing the dialog lets the code that opened it return, so the test
                            // can finish. Run keeps only the first error.
                            Messages.Add("Step failed: " + error);
                            _stepError = _stepError ?? error;
                            dialog.Close();
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Walks from the runtime type up through its base classes using DeclaredOnly, because a
        /// base class's private members are found only on that class. At each level a field is
        /// tried before a property, and a name found nowhere throws.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var field = type.GetField(name, all);
                if (field != null)
                    return (T)field.GetValue(target);
                var property = type.GetProperty(name, all);
                if (property != null)
                    return (T)property.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        /// <summary>
        /// Takes the first method with this name and argument count on the nearest type that
        /// declares one, without checking argument types. Static methods are not searched. A method
        /// that throws has its own exception rethrown instead of the reflection wrapper.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                 .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>
        /// Clicks the form's control of that name, through the handlers the form wired to it.
        /// </summary>
        public static void Click(object form, string control)
        {
            var target = Get<object>(form, control);
            if (target is MenuItem)
                ((MenuItem)target).PerformClick();
            else
                Call(target, "OnClick", EventArgs.Empty);
        }
    }
}
