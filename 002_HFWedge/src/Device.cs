/*
 * Reads device identity strings from Windows CE through the native SystemParametersInfo call.
 * Platform and OEMInfo fill a fresh buffer on every read, and IsWM is derived from Platform.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public class Device
{
    private const uint SPI_GETOEMINFO = 0x102;
    private const uint SPI_GETPLATFORMTYPE = 0x101;

    [DllImport("coredll.dll", EntryPoint="SystemParametersInfo")]
    private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, StringBuilder pvParam, uint fWinIni);

    public static string Platform
    {
        get
        {
            // The capacity of 200 matches the size passed as uiParam, so the native side is told
            // exactly how much room the buffer has.
            StringBuilder pvParam = new StringBuilder(200);
            SystemParametersInfo(SPI_GETPLATFORMTYPE, 200, pvParam, 0);
            return pvParam.ToString();
        }
    }

    public static bool IsWM
    {
        get
        {
            // True for a PocketPC platform string; otherwise true only when the OS version text
            // lacks "CE".
            if (Platform.IndexOf("PocketPC", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return true;
            }
            return (Environment.OSVersion.ToString().IndexOf("CE", StringComparison.OrdinalIgnoreCase) == -1);
        }
    }

    public static string OEMInfo
    {
        get
        {
            StringBuilder pvParam = new StringBuilder(200);
            SystemParametersInfo(SPI_GETOEMINFO, 200, pvParam, 0);
            return pvParam.ToString();
        }
    }
}
