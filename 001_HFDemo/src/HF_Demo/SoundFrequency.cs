/*
 * Names three sound frequency levels: high, low and very high.
 */
namespace HF_Demo
{
    public enum SoundFrequency
    {
        HighFreq,
        LowFreq,
        VeryHighFreq
    }
}
