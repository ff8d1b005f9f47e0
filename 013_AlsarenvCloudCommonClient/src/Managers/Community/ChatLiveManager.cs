/*
 * Serves as the single entry point for live chat. It owns one ChatLiveVideoProvider that is shared
 * by a ChatInitiator and a ChatRecipient, and it routes each operation to whichever role currently
 * holds chat info. Status and CurrentChatInfo prefer the initiator, and Hangup tries the recipient
 * first. It also relays interactive board messages from the LiveTalking service, keeping a list
 * keyed by subscriber and chat subscriber, and passes outgoing board data through a
 * SequenceExecutor. Terminal opening and closing are reported through RequestOpenTerminalSucceed
 * and TerminalClosed, and a CameraPreviewer is built when a SystemCamera parameter exists.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    using System;
    using System.Linq;
    using Alsaren.IUS.Common.Client;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
    using Alsaren.IUS.Common.Utilities.Executors;
    using Alsaren.vCloud.Common.Client.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
    using Alsaren.vCloud.Common.Client.Managers.Training;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using Alsaren.vCloud.Push.Configuration;

    /// <summary>
    /// The chat manager.
    /// </summary>
    internal class ChatLiveManager : ClientManager, IChatLiveManager
    {
        private readonly IvCloudClientManager _vCloudClientManger;
        private readonly IUIManager _uiManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// Send and clear requests are both added here with SendInteractiveBoardMethod as the
        /// handler, which dispatches on the concrete data type.
        /// </summary>
        private readonly SequenceExecutor<BoardInteractionInfo> _boardInteractionSequence = new SequenceExecutor<BoardInteractionInfo>("BoardInteractionSequence");
        /// <summary>
        /// Read once in the constructor. When it is null, no CameraPreviewer is created.
        /// </summary>
        private StringParameter _cameraParameter;
        private IPlatformManager PlatformManager;

        public event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;

        /// <summary>
        /// Stays null until the first board message arrives, so readers use null-conditional
        /// access.
        /// </summary>
        public System.Collections.Generic.List<InteractiveBoardInfo> InteractiveBoards { get; private set; }

        public event EventHandler<string> ClearInteractiveBoardArrived;

        public event EventHandler<OpenTerminalSuccessParameter> RequestOpenTerminalSucceed;

        public event Action TerminalClosed;

        #region Properties

        public ChatInitiator Initiator { get; }

        public ChatRecipient Recipient { get; }

        public ChatLiveVideoProvider LiveVideoProvider { get; }

        /// <summary>
        /// True for Requesting, Connectting or Chatting, taken from whichever role
        /// GetCurrentLiveStatus selects.
        /// </summary>
        public bool IsChatting
        {
            get
            {
                var currentState = this.GetCurrentLiveStatus();
                return currentState == LiveStates.Chatting || currentState == LiveStates.Connectting || currentState == LiveStates.Requesting;
            }
        }

        /// <summary>
        /// The initiator's chat info wins; the recipient's is used only when the initiator has
        /// none.
        /// </summary>
        public CurrentChatInfo CurrentChatInfo => this.Initiator.GetCurrentChatInfo() ?? this.Recipient.GetCurrentChatInfo();

        public CameraPreviewer CameraPreviewer { get; }

        /// <summary>
        /// Set by OpenTerminal and cleared by Hangup. While it is set, a second open that carries a
        /// message id is refused when a terminal is already living.
        /// </summary>
        public bool IsTerminalOpenedManuualy { get; set; }

        #endregion

        #region Init
        /// <summary>
        /// The video provider is created first because both roles receive the same instance. Board
        /// events are unsubscribed in OnDisposeManagedResource.
        /// </summary>
        public ChatLiveManager()
        {
            this.LiveVideoProvider = new ChatLiveVideoProvider();
            this.Initiator = new ChatInitiator(this.LiveVideoProvider);
            this.Recipient = new ChatRecipient(this.LiveVideoProvider);

            this._vCloudClientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            this._systemManager = AppManager.Instance.GetManager<ISystemManager>();
            this.PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();

            this._vCloudClientManger.LiveTalking.InteractiveBoardInfoArrived += this.OnInteractiveBoardInfoArrived;
            this._vCloudClientManger.LiveTalking.ClearInteractiveBoardArrived += this.OnClearInteractiveBoardArrived;
            this.Recipient.CloseTerminal += this.OnCloseTerminal;

            this._cameraParameter = _systemManager.GetParameter<StringParameter>("SystemCamera");

            // The preview pushes from the GlobalVirtualCam module, using the configured microphone
            // and its auto-sensitivity parameter.
            if (CameraPreviewer == null && this._cameraParameter != null)
            {
                var micAmpEnable = this._systemManager.GetParameter<BoolParameter>("SystemMICAutSetAensitivity");
                var micName = this._systemManager.GetParameter<EnumStringParameter>("SystemMIC");
                var pushProvider = new PushLive();
                pushProvider.SetPushConfiguration(new SmartDevicePushConfiguration(PushSourceModule.GlobalVirtualCam, micName, null, micAmpEnable, this._cameraParameter, true));
                this.CameraPreviewer = new CameraPreviewer(pushProvider, this._cameraParameter);
            }

        }

        /// <summary>
        /// The recipient's close-terminal notice is acted on only for Training logins. It closes
        /// the terminal through Hangup(true) and leaves the chat running.
        /// </summary>
        private void OnCloseTerminal(object sender, bool e)
        {
            if (this.PlatformManager.LoginSource == LoginSource.Training)
            {
                this.Hangup(true);
            }
        }

        /// <summary>
        /// Empties the whole board list whatever the string argument is, then forwards that
        /// argument.
        /// </summary>
        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
            this.InteractiveBoards?.Clear();
            this.ClearInteractiveBoardArrived?.Invoke(this, e);
        }

        /// <summary>
        /// Upsert keyed by SubscriberId plus ChatSubscriberId. For example, a second message for
        /// the same pair replaces only JsonData on the stored object, and the list keeps one entry.
        /// The event carries the incoming object in both cases, not the stored one.
        /// </summary>
        private void OnInteractiveBoardInfoArrived(object sender, InteractiveBoardInfo e)
        {
            if (this.InteractiveBoards == null)
            {
                this.InteractiveBoards = new System.Collections.Generic.List<InteractiveBoardInfo>();
            }

            var existItem = this.InteractiveBoards.FirstOrDefault(x => x.SubscriberId == e.SubscriberId && x.ChatSubscriberId == e.ChatSubscriberId);
            if (existItem != null)
            {
                existItem.JsonData = e.JsonData;
            }
            else
            {
                this.InteractiveBoards.Add(e);
            }

            this.InteractiveBoardInfoArrived?.Invoke(this, e);
        }

        /// <summary>
        /// The roles are disposed before the video provider they share.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            this.Initiator.Dispose();
            this.Recipient.Dispose();
            this.LiveVideoProvider.Dispose();

            this._vCloudClientManger.LiveTalking.InteractiveBoardInfoArrived -= this.OnInteractiveBoardInfoArrived;
            this._vCloudClientManger.LiveTalking.ClearInteractiveBoardArrived -= this.OnClearInteractiveBoardArrived;

            base.OnDisposeManagedResource();
        }

        public void SendMyInteractiveBoardData(SendInteractiveBoardData data)
        {
            this._boardInteractionSequence.Add(this.SendInteractiveBoardMethod, data);
        }

        public void ClearInteractiveBoardData(ClearInteractiveBoardData data)
        {
            this._boardInteractionSequence.Add(this.SendInteractiveBoardMethod, data);
        }

        /// <summary>
        /// Returns false for any data type other than the two board message types.
        /// </summary>
        private bool SendInteractiveBoardMethod(BoardInteractionInfo data)
        {
            if (data is SendInteractiveBoardData info)
            {
                this._vCloudClientManger.LiveTalking.SendMyInteractiveBoardData(info.UserIds, info.ChatSubscriberId, info.JsonData);
                return true;
            }

            if (data is ClearInteractiveBoardData clearInfo)
            {
                this._vCloudClientManger.LiveTalking.ClearInteractiveBoardData(clearInfo.UserIds, clearInfo.ChatSubscriberId);
                return true;
            }

            return false;
        }

        public InteractiveBoardInfo GetInteractiveBoardInfo(string subscriberId, string chatSubscriberId)
        {
            return this.InteractiveBoards?.FirstOrDefault(x => x.SubscriberId == subscriberId && x.ChatSubscriberId == chatSubscriberId);
        }

        #endregion

        #region Exposed Operation

        /// <summary>
        /// The terminal to report is taken from the provider, falling back to the chat info.
        /// Without onlyCloseTerminal, the recipient's chat is hung up if present, otherwise the
        /// initiator's. That path returns early and raises TerminalClosed only if a terminal was
        /// found. The provider's CloseTerminal runs only when onlyCloseTerminal is true or neither
        /// role has chat info. For example, Hangup(true) with a living terminal keeps the chat,
        /// closes the terminal and raises TerminalClosed.
        /// </summary>
        public void Hangup(bool onlyCloseTerminal = false)
        {
            Logger.WriteLineInfo($"ChatManager hang up is called.only close terminal is-: {onlyCloseTerminal}");
            this.IsTerminalOpenedManuualy = false;
            var liveingTerminalInfo = this.LiveVideoProvider.GetCurrentLivingTerminalInfo();
            if (liveingTerminalInfo == null)
            {
                liveingTerminalInfo = this.CurrentChatInfo?.TerminalInfo;
            }

            if (!onlyCloseTerminal)
            {
                if (this.Recipient.GetCurrentChatInfo() != null)
                {
                    this.Recipient.Hangup();
                    if (liveingTerminalInfo != null)
                    {
                        this.TerminalClosed?.Invoke();
                    }

                    return;
                }

                if (this.Initiator.GetCurrentChatInfo() != null)
                {
                    this.Initiator.Hangup();
                    if (liveingTerminalInfo != null)
                    {
                        this.TerminalClosed?.Invoke();
                    }

                    return;
                }

                Logger.WriteLineInfo("Didn't do hang up since no chat info");
            }

            //give a force chance to close terminal
            if (liveingTerminalInfo != null)
            {
                this.LiveVideoProvider.CloseTerminal();

                this.TerminalClosed?.Invoke();
            }
        }

        /// <summary>
        /// The living terminal is the chat's terminal while chatting, unless that terminal is
        /// Closed or Closing; otherwise it is the provider's. Retries pass an empty messageId, so
        /// the refusal below never applies to them. The open is routed to the initiator, then the
        /// recipient, and otherwise to the provider without a chat.
        /// </summary>
        public LiveStates OpenTerminal(TerminalInfo terminalInfo, string messageId, bool isManuallyRetry = false)
        {
            LiveStates state = LiveStates.Normal;
            TerminalInfo currentTerminalInfo = null;
            if (this.IsChatting && this.CurrentChatInfo.TerminalLivingStatus != LiveStates.Closed && this.CurrentChatInfo.TerminalLivingStatus != LiveStates.Closing)
            {
                currentTerminalInfo = this.CurrentChatInfo.TerminalInfo;
            }
            else
            {
                currentTerminalInfo = this.LiveVideoProvider.GetCurrentLivingTerminalInfo();
            }

            if (currentTerminalInfo != null && !string.IsNullOrEmpty(messageId) && this.IsTerminalOpenedManuualy)
            {
                this._uiManager.ShowHintMessage("TerminalLivingOnChatTable");
                return LiveStates.TerminalOnTheChatTable;
            }

            this.IsTerminalOpenedManuualy = true;
            var chatInfo = this.Initiator.GetCurrentChatInfo();
            if (chatInfo != null)
            {
                // TerminalInfo is set on the chat before the attempt, which is why the failure
                // branch resets it to null.
                chatInfo.TerminalInfo = terminalInfo;
                state = this.Initiator.OpenTerminalWhernChat(chatInfo, messageId);
            }
            else
            {
                chatInfo = this.Recipient.GetCurrentChatInfo();
                if (chatInfo != null)
                {
                    chatInfo.TerminalInfo = terminalInfo;
                    state = this.Recipient.OpenTerminalWhernChat(chatInfo, messageId);
                }
                else
                {
                    state = this.LiveVideoProvider.OpenTerminalWhenNotChat(terminalInfo, messageId, isManuallyRetry);
                }
            }

            if (state == LiveStates.OK)
            {
                this.RequestOpenTerminalSucceed?.Invoke(this, new OpenTerminalSuccessParameter { TerminalInfo = terminalInfo, IsFromRefresh = isManuallyRetry });
            }
            else
            {
                // Every non-OK state clears the chat's terminal. LoginFailed is only logged, while
                // any other state is shown to the user by its enum name.
                if (this.CurrentChatInfo != null)
                {
                    this.CurrentChatInfo.TerminalInfo = null;
                }

                if (state == LiveStates.LoginFailed)
                {
                    Logger.WriteLineInfo($"ChatLiveManager OpenTerminal livestates:{state}");
                }
                else
                {
                    this._uiManager.ShowHintMessage(state.ToString());
                }
            }

            return state;
        }

        /// <summary>
        /// A null terminal and any exception both map to LoginFailed, which OpenTerminal also
        /// reports only in the log. The empty messageId passed on bypasses the manual-open guard.
        /// </summary>
        public LiveStates RetryOpenTerminal(TerminalInfo terminalInfo, bool isManuallyRetry = false)
        {
            try
            {
                if (terminalInfo == null)
                {
                    Logger.WriteLineError("Try to reopen the terminal when no terminal info living.");
                    return LiveStates.LoginFailed;
                }

                return this.OpenTerminal(terminalInfo, string.Empty, isManuallyRetry);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Exception happens when retry terminal living {ex}");
            }

            return LiveStates.LoginFailed;
        }

        /// <summary>
        /// Uses the initiator's status only while it holds chat info. Otherwise the recipient's
        /// status is returned even if the recipient has no chat, so after a rejection clears the
        /// initiator's info, the initiator's Rejected status is no longer reported here.
        /// </summary>
        public LiveStates GetCurrentLiveStatus()
        {
            bool amInitiator = false;

            if (this.Initiator.GetCurrentChatInfo() != null)
            {
                amInitiator = true;
            }

            if (amInitiator)
            {
                return this.Initiator.CurrentLiveStatus;
            }

            return this.Recipient.CurrentLiveStatus;
        }

        #endregion
    }
}
