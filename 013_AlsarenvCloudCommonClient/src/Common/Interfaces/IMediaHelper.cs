namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Plays and stops a sound; Playing reports whether a sound is currently active.
    /// </summary>
    public interface IMediaHelper
    {
        /// <summary>
        /// 播放声音
        /// </summary>
        void PlaySound();

        /// <summary>
        /// 停止播放声音
        /// </summary>
        void StopSound();

        /// <summary>
        /// 是否播放中
        /// </summary>
        bool Playing { get; set; }
    }
}
