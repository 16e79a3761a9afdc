// Stand-in for the handheld's device SDK: its keys, its trigger manager and its power control.
// Trigger presses come from $WAP4_DIR/triggers, a line per press with the trigger's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using PsionTeklogix.Keyboard;

namespace PsionTeklogix.Keyboard
{
    public enum Key
    {
        KeyF9 = 0x78,
        KEY_90 = 0x90,
        KEY_91 = 0x91,
        KEY_94 = 0x94,
        KEY_95 = 0x95
    }

    public static class Keyboard
    {
        private const uint KeyTriggerSource = 0x10000;

        public static uint TranslateToTriggerID(Key key)
        {
            return KeyTriggerSource | (uint)key;
        }
    }
}

namespace PsionTeklogix.Trigger
{
    public class TriggerEvent
    {
        public TriggerEvent(uint eventFlags, uint sourceId)
        {
            EventFlags = eventFlags;
            SourceId = sourceId;
        }

        public uint EventFlags { get; private set; }

        public uint SourceId { get; private set; }
    }

    public delegate void TriggerEventHandler(object source, TriggerEvent e);

    /// <summary>
    /// The device's trigger manager: consumers, the triggers mapped to them and the controls that
    /// take their events are device-wide.
    /// </summary>
    public class TriggerControl : IDisposable
    {
        private const uint Pressed = 1;

        private static readonly Dictionary<uint, string> SourceNames = new Dictionary<uint, string>
        {
            { Keyboard.Keyboard.TranslateToTriggerID(Key.KEY_90), "Scan" },
            { Keyboard.Keyboard.TranslateToTriggerID(Key.KEY_91), "Grip Trigger" },
            { Keyboard.Keyboard.TranslateToTriggerID(Key.KEY_94), "L. Side Scan" },
            { Keyboard.Keyboard.TranslateToTriggerID(Key.KEY_95), "R. Side Scan" },
            { Keyboard.Keyboard.TranslateToTriggerID(Key.KeyF9), "F9" }
        };

        private static readonly List<string> Consumers = new List<string>();
        private static readonly List<KeyValuePair<uint, string>> Mappings = new List<KeyValuePair<uint, string>>();
        private static readonly List<KeyValuePair<TriggerControl, string>> Registrations =
            new List<KeyValuePair<TriggerControl, string>>();
        private static System.Windows.Forms.Timer _presses;

        public event TriggerEventHandler triggerEvent;

        public void RegisterConsumer(string consumer)
        {
            if (Consumers.Contains(consumer))
                throw new InvalidOperationException("Consumer '" + consumer + "' is already registered");
            Consumers.Add(consumer);
        }

        public void DeregisterConsumer(string consumer)
        {
            Consumers.Remove(consumer);
        }

        public void GetRegisteredConsumers(ArrayList consumers)
        {
            consumers.Clear();
            consumers.AddRange(Consumers);
        }

        public void AddMapping(uint triggerId, string consumer, uint flags)
        {
            GetTriggerSourceFriendlyName(triggerId);
            if (!Consumers.Contains(consumer))
                throw new InvalidOperationException("Consumer '" + consumer + "' is not registered");
            var mapping = new KeyValuePair<uint, string>(triggerId, consumer);
            if (!Mappings.Contains(mapping))
                Mappings.Add(mapping);
        }

        public void RemoveMapping(uint triggerId, string consumer)
        {
            if (!Mappings.Remove(new KeyValuePair<uint, string>(triggerId, consumer)))
                throw new InvalidOperationException("Trigger " + triggerId + " is not mapped to '" + consumer + "'");
        }

        public void GetAssociatedConsumers(uint triggerId, ArrayList consumers)
        {
            consumers.Clear();
            consumers.AddRange(Mappings.Where(m => m.Key == triggerId).Select(m => m.Value).ToList());
        }

        /// <summary>
        /// Must be called on the UI thread: the presses are raised there, from its message loop.
        /// </summary>
        public void RegisterForEvents(string consumer)
        {
            Registrations.Add(new KeyValuePair<TriggerControl, string>(this, consumer));
            if (_presses == null)
            {
                _presses = new System.Windows.Forms.Timer { Interval = 100 };
                _presses.Tick += DeliverPresses;
                _presses.Start();
            }
        }

        public void DeregisterFromEvents(string consumer)
        {
            Registrations.Remove(new KeyValuePair<TriggerControl, string>(this, consumer));
        }

        public string GetTriggerSourceFriendlyName(uint triggerId)
        {
            string name;
            if (!SourceNames.TryGetValue(triggerId, out name))
                throw new ArgumentException("Unknown trigger source " + triggerId);
            return name;
        }

        public uint GetTriggerSourceId(string friendlyName)
        {
            foreach (var source in SourceNames)
                if (source.Value == friendlyName)
                    return source.Key;
            throw new ArgumentException("Unknown trigger source '" + friendlyName + "'");
        }

        public void Dispose()
        {
            Registrations.RemoveAll(r => r.Key == this);
        }

        /// <summary>
        /// Takes the presses written to the triggers file and raises each on the controls
        /// registered for a consumer mapped to that trigger.
        /// </summary>
        private static void DeliverPresses(object sender, EventArgs e)
        {
            var path = Path.Combine(Environment.GetEnvironmentVariable("WAP4_DIR") ?? "/tmp/wap4", "triggers");
            if (!File.Exists(path) || new FileInfo(path).Length == 0)
                return;
            var taken = path + ".taken";
            File.Delete(taken);
            File.Move(path, taken);
            var presses = File.ReadAllLines(taken);
            File.Delete(taken);
            _presses.Stop();
            try
            {
                foreach (var name in presses.Select(p => p.Trim()))
                {
                    var id = SourceNames.FirstOrDefault(s => s.Value == name).Key;
                    var controls = Registrations.Where(r => Mappings.Contains(new KeyValuePair<uint, string>(id, r.Value)))
                                                .Select(r => r.Key).Distinct().ToList();
                    foreach (var control in controls)
                        if (control.triggerEvent != null)
                            control.triggerEvent(control, new TriggerEvent(Pressed, id));
                }
            }
            finally
            {
                _presses.Start();
            }
        }
    }
}

namespace PsionTeklogix.Power
{
    public static class PowerManagement
    {
        /// <summary>
        /// The device restarts: here the program ends at once. Environment.Exit can hang under Mono
        /// (its finalizer thread loops in XPending), so the process ends through libc's _exit.
        /// </summary>
        public static void WarmBoot()
        {
            Console.WriteLine("Warm boot: the device restarts.");
            _exit(0);
        }

        [DllImport("libc")]
        private static extern void _exit(int status);
    }
}
