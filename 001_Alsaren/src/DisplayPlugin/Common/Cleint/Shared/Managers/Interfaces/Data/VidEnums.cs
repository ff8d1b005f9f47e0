/*
 * Cine playback cycling modes, plus the high or low image quality choice.
 */
namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data
{
    public enum VidCinePlayMode
    {
        NoCycle,
        SingleCycle,
        SequentialCycle
    }

    public enum VidImageQuality
    {
        High,
        Low
    }
}
