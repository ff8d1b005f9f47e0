namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Send state; the frequent values mark text or emoticon sending being throttled.
    /// </summary>
    public enum SendMessageState
    {
        Sending,
        TextFrequent,
        EmoticonFrequent,

        /// <summary>
        /// Sent, or nothing to report (Mobile's chat view closes its emoticon popup on it).
        /// </summary>
        Unknow,
        // Names Mobile's views use.
        Error,
    }
}
