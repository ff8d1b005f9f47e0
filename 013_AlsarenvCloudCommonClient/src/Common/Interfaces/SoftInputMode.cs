/*
 * Enumerates soft input modes Pan=0, Resize=1, Nothing=2 and Default=3; every member after Default
 * is an alias that reuses Pan, Resize or Nothing.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum SoftInputMode
    {
        Pan,
        Resize,
        Nothing,
        // Names Mobile's views use.
        Default,
        AdjustResize = Resize,
        SoftInputAdjustResize = Resize,
        Adjust = Resize,
        AdjustPan = Pan,
        AdjustNothing = Nothing,
        SoftInputAdjustNothing = Nothing,
        AdjustNone = Nothing,
    }
}
