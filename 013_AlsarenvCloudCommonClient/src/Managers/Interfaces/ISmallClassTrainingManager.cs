/*
 * Declares the manager for small-class training meetings. Rooms are created, entered, exited and
 * shared through Task-returning methods that take a room id and a CourseRole. Participants, the
 * current share member and the video provider are exposed read-only, and video frames, membership
 * changes, hangups and sharing changes are reported through events. CurrentCourse, TerminalId and
 * CurrentConferenceWindowHandle are settable session state.
 */
using System;
using System.Threading.Tasks;

using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ISmallClassTrainingManager : IClientManager, IDisposable
    {
        LocalCourse CurrentCourse { get; set; }
        ITraining Training { get; }

        SmallCourseLiveVideoProvider SmallCourseLiveVideoProvider { get; }
        /// <summary>
        /// A NotificationList, with membership changes also reported through
        /// ParticipantMemberChanged.
        /// </summary>
        NotificationList<ParticipantMember> ParticipantMembers { get; }

        ParticipantMember CurrentShareMember { get; }

        /// <summary>终端视频帧数据更新时触发</summary>
        event EventHandler<VideoFrameData> TerminalVideoFrameArrived;

        /// <summary>遥控端视频帧数据更新</summary>
        event EventHandler<VideoFrameData> RemoteVideoFrameDataArrived;

        event EventHandler<CollectionChangedArgs<ParticipantMember>> ParticipantMemberChanged;
        event EventHandler<ParticipantMember> ParticipantMemberInfoUpdate;
        /// <summary>
        /// The bool payload distinguishes the hangup cause, matching the IsNetException parameter
        /// of MeetingHangup.
        /// </summary>
        event EventHandler<bool> MeetingHangupNotificationArrived;
        event EventHandler<bool> TerminalRefreshCaseHappened;
        event EventHandler<bool> IsSharing;
        event EventHandler AccountRelogin;

        /// <summary>
        /// Has the same bool payload as SetShareScreenHandler, declared below.
        /// </summary>
        event EventHandler<bool> ShareScreenHandler;

        event EventHandler<bool> OnChangeStateMeetingScreenWindow;
        event Action OnManualRetry;
        void SetShareScreenHandler(bool e);

        /// <summary>
        /// Has the same bool as OnChangeStateMeetingScreenWindow.
        /// </summary>
        void ChangeStateMeetingScreenWindow(bool isShow);

        void CameraOrTerminalChange(bool isOpenCamera, bool isExistTerminal, string terminalId);

        void MeetingHangup(bool IsNetException);

        Task<bool> CreateTrainingMeetingRoomAsync(string courseId, bool isOpenCamera);
        Task<bool> EnterTrainingMeetingRoomAsync(string roomId, CourseRole courseRole, bool isOpenCamera);

        /// <summary>
        /// forceClosed is passed explicitly on every call and has no default.
        /// </summary>
        Task<bool> ExitTrainingMeetingAsync(string roomId, CourseRole courseRole, bool forceClosed);

        /// <summary>
        /// Returns LiveStates rather than bool, and needs a terminalId as well as the room and
        /// role.
        /// </summary>
        Task<LiveStates> TrainingMeetingShareViewAsync(TrainingShareStates trainingShareStates, TrainingShareType trainingShareType, string roomId, CourseRole courseRole, string terminalId);

        IntPtr CurrentConferenceWindowHandle { get; set; }
        string TerminalId { get; set; }
        Task<CourseResult> FinishCourseAsync(string courseId);
        bool IsMyShare();
        string GetOSVersion();
        /// <summary>
        /// Named like the OnManualRetry event but takes no arguments and returns void.
        /// </summary>
        void OnRetry();
    }
}
