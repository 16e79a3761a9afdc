/*
 * Serializable data for one scan profile: a name, a reader, a trigger, settings and an ordered
 * list of actions. Each action has a read type, a display format and prefix and suffix characters.
 * Fields are public so that they can be serialized. The constructors set only defaults, and Reader
 * and KwSettings stay null until they are assigned.
 */
namespace HF_Wedge
{
    using System;
    using System.Collections.Generic;
    using Psion.RFID.HF;
    using PsionTeklogix.Keyboard;

    [Serializable]
    public class ScanProfile
    {
        public string ProfileName;
        public Reader Reader;
        public bool SupportBarcode;
        public List<Action> Actions;
        public KWSettings KwSettings;
        public uint TriggerID;
        public List<string> ReturnValue;

        public ScanProfile()
        {
            this.ProfileName = "";
            // The F9 key is translated into the default trigger ID.
            this.TriggerID = Keyboard.TranslateToTriggerID(Key.KeyF9);
            this.Actions = new List<Action>();
            this.ReturnValue = new List<string>();
        }

        [Serializable]
        public class Action
        {
            public FieldSizeAndChars fieldSizeAndChars;
            public DisplayType Display;
            public ReadType ReadType;

            public Action()
            {
                // Each new action reads the ID and shows it in hexadecimal, with an empty
                // character pair.
                this.ReadType = HF_Wedge.ReadType.READ_ID;
                this.fieldSizeAndChars = new FieldSizeAndChars();
                this.Display = DisplayType.Hexadecimal;
            }

            [Serializable]
            public class FieldSizeAndChars
            {
                /// <summary>
                /// Both characters stay '\0' unless they are assigned, because the constructor sets
                /// nothing.
                /// </summary>
                public char PrefixChar;
                public char SuffixChar;

                public FieldSizeAndChars()
                {
                }
            }
        }
    }
}
