/*
 * A PlayLive variant for course playback, constructed with false passed to the base. When the
 * service reports that live has stopped, it only raises the change notification and skips the base
 * handling. Any exception on that path is logged rather than propagated. The pre-change hook is
 * overridden empty, so the base's work there does not run.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <inheritdoc />
    /// <summary>
    /// 课程直播回放支持类
    /// </summary>
    public class CoursePlayLive : PlayLive
    {
        protected OpenTerminalLiveResultData LiveResult;

        /// <summary>
        /// 获取或设置数据源类型
        /// </summary>
        public LiveDataSourceType LiveDataSourceType { get; set; }

        /// <summary>
        /// 构造实例
        /// </summary>
        public CoursePlayLive() : base(false)
        {
            
        }

        /// <inheritdoc />
        /// <summary>
        /// 收到服务发来通知是否直播触发
        /// </summary>
        protected override void OnIsLiveChanged()
        {
            try
            {
                // Only the start of live runs the base handling; a stop just notifies listeners.
                if (!IsLive)
                {
                    RaiseOnIsLiveChanged();
                    return;
                }
                base.OnIsLiveChanged();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Course Live Changed :{e}");
            }
        }

        protected override void OnIsLiveChanging()
        {

        }
    }
}
