/*
 * Three frame-rate settings, valued Slow 0, Medium 1 and Fast 2.
 */
namespace Alsaren.vCloud.Push.Configuration
{
    public enum FrameRateMode
    {
        Slow,

        Medium,

        Fast
    }
}
