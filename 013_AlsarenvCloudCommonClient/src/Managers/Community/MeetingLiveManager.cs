/*
 * Manages the local side of a live consultation meeting and the terminal video feeds shown in it.
 * The constructor builds one MeetingLiveVideoProvider and hands it to both MeetingInitiator and
 * MeetingRecipient, so both roles open and close terminals through the same provider.
 * ConsultationInfo resolves the current meeting from the initiator first and falls back to the
 * recipient, and most methods read the room id and terminal from it. OpenTerminal routes a request
 * to the provider depending on whether the terminal belongs to the current meeting, and reports
 * success through RequestOpenTerminalSucceed. ExitMeeting leaves the room on a background task and
 * raises TerminalClosed when a terminal feed was closed.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

using System.Linq;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class MeetingLiveManager : ClientManager, IMeetingLiveManager
    {
        protected readonly IvCloudClientManager VCloudClientManger;

        protected readonly ILiveUSManager LiveUsManager;

        private readonly IAccountManager _accountManager;
        protected readonly IUIManager _uIManager;
        private readonly ISystemManager _systemManager;

        public MeetingLiveVideoProvider MeetingLiveVideoProvider { get; }

        public MeetingInitiator MeetingInitiator { get; }

        public MeetingRecipient MeetingRecipient { get; }

        public bool IsMeeting { get; set; } = false;

        /// <summary>
        /// OpenTerminal sets this to true once a request passes its chat-table check. After that,
        /// any later request carrying a message id is refused while another terminal is live.
        /// </summary>
        public bool IsTerminalOpenedManuualy { get; set; } = false;

        public ConsultationInfo ConsultationInfo
        {
            get
            {
                // The initiator's meeting takes precedence. Returns null when neither role has a
                // current meeting, so callers use null-conditional access.
                var info = MeetingInitiator.GetCurrentMeetingInfo();
                if (info == null)
                {
                    return MeetingRecipient.GetCurrentMeetingInfo();
                }
                return info;
            }
        }

        public CameraPreviewer CameraPreviewer { get; }
        private StringParameter _cameraParameter;

        public event EventHandler<OpenTerminalSuccessParameter> RequestOpenTerminalSucceed;

        public event Action TerminalClosed;

        public MeetingLiveManager()
        {
            VCloudClientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            LiveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            MeetingLiveVideoProvider = new MeetingLiveVideoProvider();
            MeetingInitiator = new MeetingInitiator(MeetingLiveVideoProvider);
            MeetingRecipient = new MeetingRecipient(MeetingLiveVideoProvider);

            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _cameraParameter = _systemManager.GetParameter<StringParameter>("SystemCamera");
            // CameraPreviewer is only built when the SystemCamera parameter exists; otherwise it
            // stays null.
            if (CameraPreviewer == null && _cameraParameter != null)
            {
                var senseParameter = _systemManager.GetParameter<BoolParameter>("SystemMICAutSetAensitivity");
                var micParameter = _systemManager.GetParameter<EnumStringParameter>("SystemMIC");

                PushLive push = new PushLive();
                // The push source is configured for the meeting module from the mic, mic
                // sensitivity and camera system parameters.
                push.SetPushConfiguration(new SmartDevicePushConfiguration(PushSourceModule.MEETING, micParameter, null, senseParameter, _cameraParameter, true));
                CameraPreviewer = new CameraPreviewer(push, _cameraParameter);
            }
        }

        /// <summary>
        /// Finds an available terminal and starts an emergency consultation on it as recipient.
        /// Returns false when no terminal qualifies.
        /// </summary>
        public async Task<bool> InstantCall(string applyDoctor)
        {
            var experts = await VCloudClientManger.Account.FindSortedExpertsAsync();

            // Terminals are refreshed before the search so the list reflects current online and
            // live flags.
            await _accountManager.RefreshTerminalsAsync(string.Empty, true);
            await System.Threading.Tasks.Task.Delay(500);// 等待一会儿，确保云端数据库有信号数据上来

            // Takes the first terminal in list order that is online and has terminal or camera
            // live enabled.
            var terminal = LiveUsManager.Terminals.Where(
                f => f.IsOnline && (f.TerminalLiveEnabled || f.CameraLiveEnabled))?.FirstOrDefault();

            if (terminal == null)
            {
                return false;
            }

            InstantCallInfo info = new InstantCallInfo()
            {
                EquCode = terminal.UniqueId,
                ApplyDoctor = applyDoctor,
                SortExperts = experts.ToList()
            };

            return await MeetingRecipient.CreateAndStartEmergencyConsultationAsync(info);
        }

        protected override void OnDisposeManagedResource()
        {
            // The initiator and recipient are disposed before the provider they were given.
            MeetingInitiator.Dispose();
            MeetingRecipient.Dispose();
            MeetingLiveVideoProvider.Dispose();

            base.OnDisposeManagedResource();
        }

        /// <summary>
        /// Opens a terminal feed and returns the resulting state. A non-empty messageId marks a
        /// request from chat, which is refused while another terminal is already live.
        /// </summary>
        public LiveStates OpenTerminal(TerminalInfo terminalInfo, string messageId, bool isManuallyRetry = false)
        {
            LiveStates msg = LiveStates.Success;

            TerminalInfo terminalInfoOld = null;
            // During a meeting, the consultation's terminal counts as live while it is still
            // opening, meaning any state other than OnConsultation or ConnectionEnableOff.
            // Otherwise the provider's currently living terminal is used.
            if (IsMeeting && ConsultationInfo.TerminalInfo != null
                && ConsultationInfo.TerminalInfo.State != LiveStates.OnConsultation
                && ConsultationInfo.TerminalInfo.State != LiveStates.ConnectionEnableOff)
            {
                //咨询状态下正在打开的信号
                terminalInfoOld = ConsultationInfo.TerminalInfo;
            }
            else
            {
                //信号列表中会诊中的信号
                terminalInfoOld = MeetingLiveVideoProvider.GetCurrentLivingTerminalInfo();
            }
            if (terminalInfoOld != null && !string.IsNullOrEmpty(messageId) && IsTerminalOpenedManuualy)
            {
                // The hint key matches the returned state name.
                _uIManager.ShowHintMessage("TerminalLivingOnChatTable");
                return LiveStates.TerminalLivingOnChatTable;
            }
            IsTerminalOpenedManuualy = true;
            ConsultationInfo info = MeetingInitiator.GetCurrentMeetingInfo();
            // A terminal already attached to the initiator's or recipient's meeting is opened
            // within that meeting. Any other terminal is opened outside a meeting.
            if (info != null && info.TerminalInfo?.Id == terminalInfo.Id)
            {
                msg = MeetingLiveVideoProvider.OpenTerminalWhenMeeting(info, messageId);
            }
            else
            {
                info = MeetingRecipient.GetCurrentMeetingInfo();
                if (info != null && info.TerminalInfo?.Id == terminalInfo.Id)
                {
                    msg = MeetingLiveVideoProvider.OpenTerminalWhenMeeting(info, messageId);
                }
                else
                {
                    msg = MeetingLiveVideoProvider.OpenTerminalWhenNotMeeting(terminalInfo, messageId);
                }
            }
            // Success raises the event. Failure is only logged. Any other state is shown to the
            // user as a hint whose key is the state's name.
            if (msg == LiveStates.Success)
            {
                // The terminal is copied into the consultation only when the consultation has none
                // yet. An existing assignment is never overwritten.
                if (ConsultationInfo != null && ConsultationInfo.TerminalInfo == null)
                {
                    if (info?.TerminalInfo != null) //咨询中打开的新信号
                    {
                        ConsultationInfo.TerminalInfo = info.TerminalInfo;
                    }
                    else if (terminalInfo != null) //未咨询打开信号
                    {
                        // Reached only when info has no TerminalInfo; the current consultation
                        // takes the opened terminal.
                        ConsultationInfo.TerminalInfo = terminalInfo;
                    }
                }
                // Uses info.TerminalInfo when present, otherwise the requested terminal.
                var openTerminalSuccessParameter = new OpenTerminalSuccessParameter()
                {
                    TerminalInfo = info?.TerminalInfo ?? terminalInfo,
                    IsFromRefresh = isManuallyRetry
                };
                RequestOpenTerminalSucceed?.Invoke(this, openTerminalSuccessParameter);
            }
            else if (msg != LiveStates.Failure)
            {
                _uIManager.ShowHintMessage(msg.ToString());
            }
            else
            {
                Logger.WriteLineInfo($"{nameof(MeetingLiveManager)} {nameof(OpenTerminal)} liveStatus:{msg}");
            }
            return msg;
        }

        /// <summary>
        /// Reopens a terminal through OpenTerminal with an empty messageId, so the chat-table
        /// refusal never applies. IsFromRefresh is set to true. A null terminal and any thrown
        /// exception both give Failure.
        /// </summary>
        public LiveStates RetryOpenTerminal(TerminalInfo terminalInfo, bool isManuallyRetry)
        {
            try
            {
                if (terminalInfo== null)
                {
                    Alsaren.IUS.Common.Log.Logger.WriteLineError("Try to reopen the terminal when no terminal info living.");
                    return LiveStates.Failure;
                }
                return OpenTerminal(terminalInfo, string.Empty, true);
            }
            catch (Exception ex)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"Exception happens when retry terminal living {ex}");
            }
            return LiveStates.Failure;
        }

        /// <summary>
        /// Returns at once; the exit runs on a thread-pool task. Exceptions inside that task are
        /// not observed here.
        /// </summary>
        public void ExitMeeting(bool forceClosed = false, string accountName = "", string terminalId = "")
        {
            Task.Run(() =>
            {
                // The server is told to leave the room before local state is closed, while
                // ConsultationInfo still yields the room id.
                VCloudClientManger.LiveMeeting.ExitMeeting(
                    ConsultationInfo?.RoomId, forceClosed, accountName, terminalId);
                // The role reported by the live meeting client decides which side closes its
                // meeting.
                if (VCloudClientManger.LiveMeeting.CurrentRoleType == MeetingRoleType.Initiator)
                {
                    MeetingInitiator.CloseMeeting(CloseMeetingReason.GeneralExit);
                }
                else
                {
                    MeetingRecipient.CloseMeeting(CloseMeetingReason.GeneralExit);
                }

                // ConsultationInfo is read again after the meeting is closed. The terminal is
                // closed, and TerminalClosed raised, only if a terminal is still attached.
                if (ConsultationInfo?.TerminalInfo != null)
                {
                    MeetingLiveVideoProvider.CloseTerminal();
                    TerminalClosed?.Invoke();
                }
            });
        }

        /// <summary>
        /// The async video calls are started without being awaited. With no current meeting, the
        /// room id passed is null.
        /// </summary>
        public void SwitchUserCameraStatus(bool isOpen)
        {
            if (isOpen)
            {
                VCloudClientManger.LiveMeeting.OpenVideoUserAsync(ConsultationInfo?.RoomId);
            }
            else
            {
                VCloudClientManger.LiveMeeting.MuteVideoUserAsync(ConsultationInfo?.RoomId);
            }
        }

        public LiveStates GetCurrentLiveStatus()
        {
            // Reports Available when there is no current meeting.
            return ConsultationInfo?.State ?? LiveStates.Available;
        }
    }
}
