/*
 * Reads two string values from an RFID device registry key under the local machine hive, returning
 * an empty string when the key is absent.
 */
using Microsoft.Win32;

public static class RFIDDriverHelpers
{
    public static string GetRFIDModuleReference()
    {
        var reference = string.Empty;

        using (var key = Registry.LocalMachine
            .OpenSubKey("SOFTWARE\\PsionTeklogix\\RFIDDevice"))
        {
            if (key != null)
            {
                // If the key exists but lacks the value, GetValue returns null, so null is
                // returned rather than the empty default.
                reference = (string) key.GetValue("Module");
            }
        }

        return reference;
    }

    public static string GetRFIDDriverVersion()
    {
        var version = string.Empty;

        using (var key = Registry.LocalMachine
            .OpenSubKey("SOFTWARE\\PsionTeklogix\\RFIDDevice"))
        {
            if (key != null)
            {
                version = (string) key.GetValue("DllVersion");
            }
        }

        return version;
    }
}
