/*
 * Holds the wedge's settings: display options, beep options, an application path and an
 * auto-connect flag, each behind a public get/set property. Each nested settings class sets its
 * defaults in its constructor, and the outer constructor creates one of each, so a new instance
 * starts fully populated.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

using PsionRFIDDemo;

namespace HF_Wedge
{
    [Serializable]
    public class KWSettings
    {
        #region #Vars

        private string _path;
        private DisplaySettings _dispSett;
        private SoundSettings _soundSett;
        private bool _isAutoConnectON;

        public class DisplaySettings
        {
            public int DelayBeforeSending { set; get; }

            public bool ScanResult { set; get; }

            public int ScanResultTime { set; get; }

            public bool ScanIndicator { set; get; }

            public DisplaySettings()
            {
                ScanIndicator = true;
                ScanResult = true;
                ScanResultTime = 100;
                DelayBeforeSending = 100;
            }
        }
        public class SoundSettings
        {
            public bool BadScanBeep { set; get; }

            public bool GoodScanBeep { set; get; }

            public SoundSettings()
            {
                BadScanBeep = true;
                GoodScanBeep = true;
            }

        }

        #endregion

        /// <summary>
        /// The getter returns the held object itself, so changing that object's properties changes
        /// these settings directly.
        /// </summary>
        public DisplaySettings DisplaySetting
        {
            set { _dispSett = value; }
            get { return (_dispSett); }
        }
        public SoundSettings SoundSetting
        {
            set { _soundSett = value; }
            get { return (_soundSett); }
        }
        public string AppPath
        {
            set { _path = value; }
            get { return (_path); }
        }
        /// <summary>
        /// Auto-connect starts off and the path starts empty until a caller sets them.
        /// </summary>
        public KWSettings()
        {
            _dispSett = new DisplaySettings();
            _soundSett = new SoundSettings();
            _path = "";
            _isAutoConnectON = false;
        }

        public bool AutoConnect
        {
            set { _isAutoConnectON = value; }
            get { return (_isAutoConnectON); }
        }

    }
}
