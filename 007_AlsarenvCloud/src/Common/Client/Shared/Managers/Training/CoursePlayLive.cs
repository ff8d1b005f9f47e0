/*
 * Picks the stream address a course player uses each time its live state changes. When not live,
 * it only raises the change notification and keeps the old LiveUrl. When live, a RecordLive
 * instance reads the training manager's recorder session and any other instance reads the student
 * session. If this object is that session's terminal and the source is TerminalLive, it asks the
 * local ultrasound live manager for a fresh address; otherwise it uses the current course's
 * terminal channel pull address. The base handler runs only once no lookup has failed, and any
 * exception is logged and swallowed.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public class CoursePlayLive : PlayLive
    {
        public LiveDataSourceType LiveDataSourceType { get; set; }

        public string TerminalId { get; set; }

        /// <summary>
        /// A failure or exception before LiveUrl is assigned leaves the previous address in place.
        /// </summary>
        protected override void OnIsLiveChanged()
        {
            try
            {
                if (!IsLive)
                {
                    //当没有直播时，保持流地址不变
                    RaiseOnIsLiveChanged();
                    return;
                }

                // The runtime type alone decides which training manager session is consulted.
                if (this is RecordLive)
                {
                    OnRecordLive();
                }
                else
                {
                    OnStudentLive();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Course Live Changed :{e}");
            }
        }

        /// <summary>
        /// The address is set only when this object is the student session's terminal; for any
        /// other player LiveUrl stays as it was, but the base handler still runs.
        /// </summary>
        private void OnStudentLive()
        {
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            var student = trainingManager.StudentLive;

            var terminal = student.Terminal;
            // 获取播放地址
            if (terminal == this && LiveDataSourceType == LiveDataSourceType.TerminalLive)
            {
                var usLive = AppManager.Instance.GetManager<ILiveUSManager>();
                var localLive = usLive.UltrasonicMachineLive;
                // RequestLive uses TerminalId as set by the owner; a null result, an offline
                // terminal and an empty URL all end with only the notification.
                var liveResult = localLive.RequestLive(TerminalId, FeatureSource.Training);
                if (liveResult == null || liveResult.TerminalStatus == TerminalOnlineStatus.Offline)
                {
                    RaiseOnIsLiveChanged();
                    return;
                }
                if (string.IsNullOrEmpty(liveResult.TerminalUrl))
                {
                    RaiseOnIsLiveChanged();
                    return;
                }
                LiveUrl = liveResult.TerminalUrl;
            }
            else
            {
                // A missing course counts as a failed lookup even when this object is not the
                // terminal, so the base handler is skipped.
                var course = trainingManager.StudentLive.CurrentCourse;
                if (course == null)
                {
                    RaiseOnIsLiveChanged();
                    return;
                }

                //因为终端直播视频合并，所以 图像预览开关直接左键终端地址
                if (terminal == this)
                {
                    LiveUrl = course.TerminalChannel.PullUrl;
                }
            }
            // Reached only when no early return fired, so the base handler sees the updated
            // LiveUrl.
            base.OnIsLiveChanged();
        }

        /// <summary>
        /// Follows the student path but reads RecorderLive, and unlike it does not stop on an
        /// offline terminal status: only a null result or an empty URL stops it.
        /// </summary>
        private void OnRecordLive()
        {
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            var record = trainingManager.RecorderLive;

            var terminal = record.Terminal;
            // 获取播放地址
            if (terminal == this && LiveDataSourceType == LiveDataSourceType.TerminalLive)
            {
                var usLive = AppManager.Instance.GetManager<ILiveUSManager>();
                var localLive = usLive.UltrasonicMachineLive;
                var liveResult = localLive.RequestLive(TerminalId, FeatureSource.Training);
                if (liveResult == null)
                {
                    RaiseOnIsLiveChanged();
                    return;
                }
                if (string.IsNullOrEmpty(liveResult.TerminalUrl))
                {
                    RaiseOnIsLiveChanged();
                    return;
                }
                LiveUrl = liveResult.TerminalUrl;
            }
            else
            {
                var course = record.CurrentCourse;
                if (course == null)
                {
                    RaiseOnIsLiveChanged();
                    return;
                }

                //因为终端直播视频合并，所以 图像预览开关直接左键终端地址
                if (terminal == this)
                {
                    LiveUrl = course.TerminalChannel.PullUrl;
                }
            }
            base.OnIsLiveChanged();
        }
    }
}
