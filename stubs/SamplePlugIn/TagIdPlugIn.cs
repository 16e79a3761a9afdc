// Stand-in for a third party's HF Demo plug-in: selects a tag with the reader and shows its ID.
using System;
using System.Windows.Forms;
using Psion.RFID.HF;
using Psion.RFID.PlugIns;

namespace SamplePlugIn
{
    public class TagIdPlugIn : PlugIn
    {
        public override string Key
        {
            get { return "Tag ID"; }
        }

        public override string Version
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// Throws when the reader answers with a status byte instead of a tag.
        /// </summary>
        public override void Execute(Reader reader)
        {
            var reply = reader.Protocol("s");
            if (reply.Length < 2)
                throw new InvalidOperationException("No tag selected: " + (char)reply[0]);
            MessageBox.Show(BitConverter.ToString(reply, 1).Replace("-", ""), Key);
        }
    }
}
