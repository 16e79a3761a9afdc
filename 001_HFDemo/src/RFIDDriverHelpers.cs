using Microsoft.Win32;

/// <summary>
/// Reads RFID module details from HKLM\SOFTWARE\PsionMiritix\RFIDDevice. A missing key makes
/// OpenSubKey return null and the next call throw NullReferenceException.
/// </summary>
public static class RFIDDriverHelpers
{
    public static string GetRFIDModuleReference()
    {
        string ret = string.Empty;
        using (RegistryKey theKey =
            Registry.LocalMachine.OpenSubKey("SOFTWARE\\PsionMiritix\\RFIDDevice"))
        {
            ret = (string)theKey.GetValue("Module");
        }
        return ret;
    }
    
    public static string GetRFIDDriverVersion()
    {
        string ret = string.Empty;
        using (RegistryKey theKey =
            Registry.LocalMachine.OpenSubKey("SOFTWARE\\PsionMiritix\\RFIDDevice"))
        {
            ret = (string)theKey.GetValue("DllVersion");
        }

        return ret;
    }
}
