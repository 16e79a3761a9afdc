/*
 * Converts bytes to and from text: hex digit pairs to bytes, bytes to upper-case hex, and bytes to
 * one character each.
 */
using System;
using System.Globalization;

public static class ConvertHelpers
{
    public static string HexConvertToString(byte[] buf, string space)
    {
        string tmp = "";
        for (int i = 0; i < buf.Length; i++)
            tmp += ((char)(buf[i])).ToString(CultureInfo.InvariantCulture);
        return tmp;
    }

    public static byte[] ConvertHexStringToByteArray(this string hexString)
    {
        // Each byte takes two hex digits, so an odd length is rejected before any parsing.
        if ((hexString.Length % 2) != 0)
        {
            throw new ArgumentException(
                string.Format(CultureInfo.InvariantCulture,
                "The binary key cannot have an odd number of digits: {0}", hexString));
        }
        var returnBytes = new byte[hexString.Length / 2];
        for (int i = 0; i < returnBytes.Length; i++)
        {
            string sub = hexString.Substring(i * 2, 2);
            // Pair i starts at index 2i; "1F" parses to 31, and a non-hex pair makes byte.Parse
            // throw.
            returnBytes[i] = byte.Parse(sub, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
        return returnBytes;
    }
    public static string ConvertByteArrayToHexString(this byte[] buf)
    {
        var str = "";
        string sMask = @"0123456789ABCDEF";
        foreach (byte c in buf)
        {
            // The high nibble is written before the low one: 60 gives 60/16=3 and 60%16=12, so
            // "3C".
            str += sMask[c / 16];
            str += sMask[c % 16];
        }
        return str;
    }

}
