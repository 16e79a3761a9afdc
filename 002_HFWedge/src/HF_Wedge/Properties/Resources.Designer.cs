namespace HF_Wedge.Properties
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static byte[] BeepScanError
        {
            get
            {
                object objResult = ResourceManager.GetObject("BeepScanError", resourceCulture);
                return ((byte[]) objResult);
            }
        }

        internal static byte[] BeepScanGood
        {
            get
            {
                object objResult = ResourceManager.GetObject("BeepScanGood", resourceCulture);
                return ((byte[]) objResult);
            }
        }

        internal static Bitmap Box_Green
        {
            get
            {
                object objResult = ResourceManager.GetObject("Box_Green", resourceCulture);
                return ((Bitmap)objResult);
            }
        }

        internal static Bitmap Box_Red
        {
            get
            {
                object objResult = ResourceManager.GetObject("Box_Red", resourceCulture);
                return ((Bitmap)objResult);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Icon RFID
        {
            get
            {
                object objResult = ResourceManager.GetObject("RFID", resourceCulture);
                return ((Icon)objResult);
            }
        }

        internal static Icon RFID_Reading
        {
            get
            {
                object objResult = ResourceManager.GetObject("RFID_Reading", resourceCulture);
                return ((Icon)objResult);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("HF_Wedge.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
    }
}
