/// <summary>
/// Byte codes for RFID standards; ALL is 0xff, ISO15693 is 0x10.
/// </summary>
public enum ISOs
{
    ALL = (0xff),
    ISO14443A = (0x01),
    ISO14443B = (0x02),
    ISO15693 = (0x10),
    Felica = (0x08)
}
