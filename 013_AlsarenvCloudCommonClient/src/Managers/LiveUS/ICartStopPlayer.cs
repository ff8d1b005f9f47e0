using System;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    /// <summary>
    /// 游标卡尺  播放终止器
    /// </summary>
    public interface ICartStopPlayer
    {
        /// <summary>
        /// 播放终止
        /// </summary>
        event EventHandler PlayerStopped;
    }
}
