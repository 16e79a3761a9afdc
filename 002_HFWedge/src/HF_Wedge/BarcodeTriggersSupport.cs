using System;
using System.Collections.Generic;
using PsionTeklogix.Keyboard;
using Microsoft.Win32;
using PsionTeklogix.Trigger;

namespace HF_Wedge
{
    /// <summary>
    /// Keeps the barcode driver's "Triggers" registry value in step with the scan profiles, so
    /// triggers used for RFID do not also start the barcode reader.
    /// </summary>
    public class BarcodeTriggersSupport
    {
        /// <summary>
        /// 7936 is 0x1F00: the four scan trigger bits 0x0F00 plus 0x1000.
        /// </summary>
        private const int ALL_BARCODES_ACTIVATED = 7936;

        public enum IndepScanCodes
        {
            Scan = 0x0100,
            HandGripScan = 0x0200,
            SideLeftScan = 0x0400,
            SideRightScan = 0x0800
        };

        /// <summary>
        /// The value is written as given, so the caller must pass the complete mask that should
        /// remain active.
        /// </summary>
        public static void DeactivateBarcodeTriggers(int RemovableCodes)
        {
            WriteRegistryTriggersCode(RemovableCodes);
        }

        public static void ActivateAllBarcodeTriggers()
        {
            WriteRegistryTriggersCode(BarcodeTriggersSupport.ALL_BARCODES_ACTIVATED);
        }

        /** Change the barcode "deactivate triggers" to desqctivate specific scan triggers
         * This section is needed because the RFID wedge activates the barcode scan by default
         * with the use of the RFIDDriver interface.
         * */

        public static void WriteRegistryTriggersCode(int newCode)
        {
            // Opened writable; the value is stored as an integer under this driver settings key.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Drivers\\BuiltIn\\BarCodeReader\\Settings", true))
            {
                key.SetValue("Triggers", newCode);
                key.Flush();
                key.Close();
            }
        }

        /// <summary>
        /// Returns 7936 whenever the key or the value cannot be read, because the exception is
        /// caught and the default is kept.
        /// </summary>
        public static int ReadRegistryTriggersCode()
        {

            int Triggers = BarcodeTriggersSupport.ALL_BARCODES_ACTIVATED;

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Drivers\\BuiltIn\\BarCodeReader\\Settings"))
            {
                try
                {
                    Triggers = (int)key.GetValue("Triggers");
                }
                catch (Exception)
                {
                    //If something goes wrong, that means that scan trigger is not there; no need to output an error message
                }
                if (key != null)
                {
                    key.Close();
                }
            }
            return Triggers;
        }

        /// <summary>
        /// Starts from 7936 and clears the bit of each hardware trigger whose profile does not
        /// support barcode. Example: one non-barcode profile on KEY_90 gives 0x1F00 less 0x0100 =
        /// 0x1E00 (7680). A bit is only cleared, so a second such profile on the same trigger
        /// leaves it cleared.
        /// </summary>
        public static int GetIndepScanCodesFromScanProfiles(List<ScanProfile> listScanProfiles)
        {
            int RegistryIndepScanCode = BarcodeTriggersSupport.ALL_BARCODES_ACTIVATED;
            foreach (ScanProfile scanProfile in listScanProfiles)
            {
                TriggerControl tcCurrentTriggerControl = new TriggerControl();
                if (scanProfile.SupportBarcode == false)
                {
                    if (Keyboard.TranslateToTriggerID(Key.KEY_90) == scanProfile.TriggerID)
                    {
                        RegistryIndepScanCode = RegistryIndepScanCode & ~(int)IndepScanCodes.Scan;
                    }
                    if (Keyboard.TranslateToTriggerID(Key.KEY_94) == scanProfile.TriggerID)
                    {
                        RegistryIndepScanCode = RegistryIndepScanCode & ~(int)IndepScanCodes.SideLeftScan;
                    }
                    if (Keyboard.TranslateToTriggerID(Key.KEY_95) == scanProfile.TriggerID)
                    {
                        RegistryIndepScanCode = RegistryIndepScanCode & ~(int)IndepScanCodes.SideRightScan;
                    }
                    if (Keyboard.TranslateToTriggerID(Key.KEY_91) == scanProfile.TriggerID)
                    {
                        RegistryIndepScanCode = RegistryIndepScanCode & ~(int)IndepScanCodes.HandGripScan;
                    }
                }
            }
            return RegistryIndepScanCode;
        }

        /// <summary>
        /// True when the registry already holds the mask derived from the profiles, which tells the
        /// caller whether a registry write is needed.
        /// </summary>
        public static Boolean CompareRegistryScanCodesAndScanProfiles(List<ScanProfile> listScanProfiles)
        {
            int ScanCodeFromListProfiles = GetIndepScanCodesFromScanProfiles(listScanProfiles);
            int ScanCodeFromRegistry = ReadRegistryTriggersCode();
            return (ScanCodeFromListProfiles == ScanCodeFromRegistry);
        }
    }
}
