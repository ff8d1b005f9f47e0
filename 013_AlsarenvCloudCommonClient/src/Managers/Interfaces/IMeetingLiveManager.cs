/*
 * Declares the meeting live client manager. It exposes the video provider, initiator, recipient,
 * consultation details and camera previewer, and it tracks IsMeeting and IsTerminalOpenedManuualy.
 * Its methods open, retry or read terminal live state, exit meetings, toggle the user camera and
 * place instant calls.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IMeetingLiveManager : IClientManager, IDisposable
    {
        MeetingLiveVideoProvider MeetingLiveVideoProvider { get; }
        MeetingInitiator MeetingInitiator { get; }
        MeetingRecipient MeetingRecipient { get; }

        event EventHandler<OpenTerminalSuccessParameter> RequestOpenTerminalSucceed;
        event Action TerminalClosed;
       
        bool IsMeeting { get; set; }

        /// <summary>
        /// 会诊详情
        /// </summary>
        ConsultationInfo ConsultationInfo { get; }

        /// <summary>
        /// Get the camera video previewer.
        /// </summary>
        CameraPreviewer CameraPreviewer { get; }

        /// <summary>
        /// All arguments are optional, so ExitMeeting() alone exits with forceClosed false and an
        /// empty account name and terminal id.
        /// </summary>
        void ExitMeeting(bool forceClosed = false, string accountName = "", string terminalId = "");
        void SwitchUserCameraStatus(bool isOpen);
        /// <summary>
        /// OpenTerminal needs a message id while RetryOpenTerminal does not. Both return
        /// LiveStates, and both default isManuallyRetry to false.
        /// </summary>
        LiveStates OpenTerminal(Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.TerminalInfo terminalInfo, string messageId, bool isManuallyRetry = false);

        LiveStates RetryOpenTerminal(Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.TerminalInfo terminalInfo, bool isManuallyRetry = false);

        LiveStates GetCurrentLiveStatus();

        /// <summary>
        /// 表明终端是否被手动打开，区别于会诊报告自动打开终端的逻辑
        /// </summary>
        bool IsTerminalOpenedManuualy { get;set; }

        Task<bool> InstantCall(string applyDoctor);
    }
}
