/*
 * Backs the chat screen's "more features" panel, whose commands send images, exam records or a
 * live terminal stream into the chat, or start a one-to-one speech or video call. Each command
 * hides the panel, checks that no call is already running, then opens a picker or call page from
 * the UI manager. Picker pages report back through events, and those handlers send the chat
 * message through the message manager. Call starts share two static fields across all instances: a
 * re-entry flag and the time of the last start, used on PC to reject a retry within one second.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels.Albume;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatMoreFeatureViewModel : ViewModel
    {

        /// <summary>
        /// The chat this panel belongs to; its Id addresses every message sent and its members
        /// supply the call target.
        /// </summary>
        private readonly LocalChatTable _localChatTable;
        private readonly IUIManager _uiManager;
        private readonly IMessageManager _messageManager;
        private readonly ILiveTalkingManager _liveTalkingManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly IContactsManager _contactsManager;
        /// <summary>
        /// Keeps the most recent exam-record page so its PropertyChanged handler can be detached
        /// before a new page is opened.
        /// </summary>
        private RemedicalTabViewModel _remedicalPageViewModel;

        /// <summary>
        /// Static, so it is shared by every chat; the 1900-01-01 value means no call has been
        /// started yet, and it is replaced with the current time just before each call start.
        /// </summary>
        private static DateTime _prveEndTime = new DateTime(1900, 01, 01);

        /// <summary>
        /// Static re-entry guard for both call commands, so a second tap on either button in any
        /// chat is ignored while a start is still running.
        /// </summary>
        private static bool _liveChatIsCalling = false;

        /// <summary>
        /// Set from outside; while true, both call commands show a hint and do not start.
        /// </summary>
        public bool IsAudioMessageInProgress { get; set; }

        public ButtonCommand ChooseImagesCommand { get; }

        public ButtonCommand LiveCommand { get; }

        public ButtonCommand ExamRecordCommand { get; }

        public ButtonCommand RealTimeSpeechCommand { get; }

        public ButtonCommand RealTimeVideoCommand { get; }

        public bool IsGroup => _localChatTable.IsGroup;

        /// <summary>
        /// Raised instead of opening the terminal picker when a call is active and the login is
        /// from a mobile device.
        /// </summary>
        public event EventHandler LiveCommandExecute;
        /// <summary>
        /// Raised only for video calls, and only after the call page has been shown.
        /// </summary>
        public event EventHandler RealTimeVideoSuccess;
        /// <summary>
        /// Every manager is resolved once from AppManager.Instance and kept for the life of the
        /// panel.
        /// </summary>
        public ChatMoreFeatureViewModel(LocalChatTable localChatTable)
        {
            this._localChatTable = localChatTable;
            this._vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            this._liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            this._messageManager = AppManager.Instance.GetManager<IMessageManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this._accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this._contactsManager = AppManager.Instance.GetManager<IContactsManager>();

            this.ChooseImagesCommand = new ButtonCommand(this.OnChooseImagesCommandExecute, "Images", null);

            this.LiveCommand = new ButtonCommand(this.OnLiveCommandExecute, "Live", null);

            this.ExamRecordCommand = new ButtonCommand(this.OnExamRecordExecute, "Remedical", null);

            // IsVisible is computed once here, so the call buttons stay hidden for group chats and
            // shown for one-to-one chats.
            this.RealTimeSpeechCommand = new ButtonCommand(this.OnRealTimeSpeech, "RealTimeSpeech", null)
            {
                IsVisible = !this.IsGroup
            };
            this.RealTimeVideoCommand = new ButtonCommand(this.OnRealTimeVideo, "RealTimeVideo", null)
            {
                IsVisible = !this.IsGroup
            };
        }

        private async void OnRealTimeVideo(object obj)
        {
            // The flag is set before the first await, so a tap arriving while this start waits on
            // permissions or the call sees it and returns.
            if (_liveChatIsCalling)
                return;

            try
            {
                _liveChatIsCalling = true;

                if (this._platformManager.OSType == OSType.Android ||
                    this._platformManager.OSType == OSType.IOS)
                {
                    // bl is true when a permission is denied: a denied camera skips the audio
                    // request, a granted camera leads to the audio request, and either denial ends
                    // the start.
                    var bl = !await this._platformManager.PermissionsHelper.RequestPermissionsCamera();

                    if (!bl)
                        bl = !await this._platformManager.PermissionsHelper.RequestPermissionsRecordAudio();

                    if (bl)
                        return;
                }

                // The panel is hidden only after permissions pass, so a denied permission leaves
                // it open.
                this.IsVisible = false;

                if (!this._vCloudClientManager.IsConnected)
                {
                    this._uiManager.ShowHintMessage("NetworkDisconnection");
                    return;
                }

                if (this.IsAudioMessageInProgress)
                {
                    this._uiManager.ShowHintMessage("IsAudioMessageInProgress");
                    return;
                }

                await this.SendRealTimeTaking(LiveTalkingMode.Video);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start RealTimeVideo error:{e}");
            }
            finally
            {
                // Reset in finally so an early return or an exception cannot leave both call
                // commands blocked.
                _liveChatIsCalling = false;
            }
        }

        private async Task SendRealTimeTaking(LiveTalkingMode liveTalkingMode)
        {
            try
            {
                // Only a call in the Accepted state blocks here; the image and exam-record
                // commands block on any current call.
                if (this._liveTalkingManager.CurrentLiveTalking != null &&
                    this._liveTalkingManager.CurrentLiveTalking.State == LiveTalkingState.Accepted)
                {
                    if (this._liveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech)
                        this._uiManager.ShowHintMessage("SpeechChatingInProgress");
                    else
                        this._uiManager.ShowHintMessage("VideoChatingInProgress");
                    return;
                }

                var accountDetail = this._accountManager.CurrentAccountDetail;
                // Picks the first member who is not the current user, which in a one-to-one chat
                // is the other side; if none is found, a null member id is passed on.
                var _targetMember = this._localChatTable.TableMembers.FirstOrDefault(f => f.MemberId != accountDetail.Id);

                var isNewLiveProtocolMode = false;

                if (this._platformManager.OSType == OSType.PC)
                {
                    var rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
                    var chatVideos = rtcChatLiveManager.ChatVideos.Where(v => !(v is RtmpTerminalVideo)).ToList(); // the members' videos, not the terminal's
                    // More than one member video means a call is already running on this PC; the
                    // first video's OnlyAudio chooses the speech or the video hint.
                    if (chatVideos.Count > 1)
                    {
                        var chatVideo = chatVideos.FirstOrDefault();
                        if (chatVideo != null)
                        {
                            this._uiManager.ShowHintMessage(chatVideo.OnlyAudio ? "SpeechChatingInProgress" : "VideoChatingInProgress");
                            return;
                        }
                    }
                    if (_prveEndTime > new DateTime(1900, 1, 1))
                    {
                        // A start within one second of the previous one is refused; for example, a
                        // retry 0.4 seconds later gives 0.4 < 1 and shows "ServiceIsBusy".
                        if ((DateTime.Now - _prveEndTime).TotalSeconds < 1)
                        {
                            var uiManager = AppManager.Instance.GetManager<IUIManager>();
                            uiManager.ShowHintMessage("ServiceIsBusy");
                            return;
                        }
                    }
                    
                    // Returns whether the new protocol applies and reports the recipient's
                    // presence through a nullable flag: null shows "ServiceIsBusy", false shows
                    // "RecipientOffline", and only true continues.
                    isNewLiveProtocolMode = this._vCloudClientManager.LiveTalking.CheckLiveProtocolModel(_targetMember?.MemberId,
                        out var recipientOnline);
                    if (recipientOnline != null)
                    {
                        if (!recipientOnline.Value)
                        {
                            this._uiManager.ShowHintMessage("RecipientOffline");
                            return;
                        }
                    }
                    else
                    {
                        this._uiManager.ShowHintMessage("ServiceIsBusy");
                        return;
                    }
                }

                // Stamped before the start is attempted, so the one-second window also covers
                // starts that fail or end early below.
                _prveEndTime = DateTime.Now;
                // isNewLiveProtocolMode can only become true on the PC path, so Android and iOS
                // always take the StartLiveTalking branch, as does PC on a non-public network.
                if (isNewLiveProtocolMode && this._vCloudClientManager.Account.NetworkType == ServerNetWork.Public)
                {
                    // 013's initiator page sends the chat request itself when it is made.
                    var viewModel = new ChatInitiatorPageViewModel(this._localChatTable, liveTalkingMode, FeatureSource.ChatPage);
                    await this._uiManager.ShowPageAsync<IChatInitiatorPageViewModel>(viewModel);
                    if (liveTalkingMode == LiveTalkingMode.Video)
                    {
                        this.RealTimeVideoSuccess?.Invoke(this, EventArgs.Empty);
                    }
                }
                else
                {
                    // If the start returns false, no page is shown and no hint is given.
                    var success = await this._liveTalkingManager.StartLiveTalking(this._localChatTable.Id, accountDetail.Id,
                        _targetMember?.MemberId, liveTalkingMode);

                    if (success)
                    {
                        await this._uiManager.ShowPageAsync<IChatInitiatorPageViewModel>(new LiveTalkingSenderPageViewModel(this._localChatTable, liveTalkingMode));
                        if (liveTalkingMode == LiveTalkingMode.Video)
                        {
                            this.RealTimeVideoSuccess?.Invoke(this, EventArgs.Empty);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Send RealTime Taking error:{e}");
            }
        }

        /// <summary>
        /// Same flow as the video command, but only the microphone permission is requested on
        /// Android and iOS.
        /// </summary>
        private async void OnRealTimeSpeech(object obj)
        {
            if (_liveChatIsCalling)
                return;

            try
            {
                _liveChatIsCalling = true;

                if (this._platformManager.OSType == OSType.Android ||
                    this._platformManager.OSType == OSType.IOS)
                {
                    if (!await this._platformManager.PermissionsHelper.RequestPermissionsRecordAudio())
                        return;
                }

                this.IsVisible = false;

                if (!this._vCloudClientManager.IsConnected)
                {
                    this._uiManager.ShowHintMessage("NetworkDisconnection");
                    return;
                }

                if (this.IsAudioMessageInProgress)
                {
                    this._uiManager.ShowHintMessage("IsAudioMessageInProgress");
                    return;
                }

                await this.SendRealTimeTaking(LiveTalkingMode.Speech);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start RealTimeSpeech error: {e}");
            }
            finally
            {
                _liveChatIsCalling = false;
            }
        }

        private async void OnExamRecordExecute(object obj)
        {            
            // Unlike the call commands, this hides the panel before checking for an active call.
            this.IsVisible = false;

            // Any current call, in any state, blocks sharing an exam record; its mode picks the
            // hint.
            if (this._liveTalkingManager.CurrentLiveTalking != null)
            {
                if (this._liveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech)
                    this._uiManager.ShowHintMessage("SpeechChatingInProgress");
                else
                    this._uiManager.ShowHintMessage("VideoChatingInProgress");
                return;
            }

            // Without detaching, a selection made on an earlier page would still send a message
            // through this handler.
            if (this._remedicalPageViewModel != null)
                this._remedicalPageViewModel.PropertyChanged -= OnRemedicalPagePropertyChanged;

            // IsInShareMode is set so the page is opened for picking a record to share.
            this._remedicalPageViewModel = new RemedicalTabViewModel
            {
                IsInShareMode = true
            };
            this._remedicalPageViewModel.PropertyChanged += OnRemedicalPagePropertyChanged;
            await this._uiManager.ShowPageAsync<IRemedicalPageViewModel>(this._remedicalPageViewModel);
        }

        private void OnRemedicalPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the selected record sends anything; clearing the selection to null
            // sends nothing.
            if (e.PropertyName == nameof(RemedicalTabViewModel.SelectedExamRecord))
            {
                if (sender is RemedicalTabViewModel tabModel)
                {
                    if (tabModel.SelectedExamRecord == null)
                        return;

                    var tempModel = tabModel.SelectedExamRecord.ExamRecord;
                    if (tempModel != null)
                    {
                        var patientName = tempModel.PatientName;
                        // Every semicolon in the patient name becomes an ampersand, so "A;B" is
                        // sent as "A&B".
                        if (patientName.Contains(";"))
                        {
                            patientName = tempModel.PatientName.Replace(";", "&");
                        }

                        // Each record message gets a freshly generated id and carries the chat id,
                        // the record id, the patient info, and the organization and terminal
                        // descriptions.
                        this._messageManager.SendMessage(new ExamRecordMessageParameter(
                            IdHelper.Generate<string>(), this._localChatTable.Id, tempModel.Id,
                            ExamDataViewModel.GetPatientInfoByUserPermission(
                                patientName, -1), 
                            tempModel.OrgnizationDescription,
                            tempModel.TerminalDescription));
                    }
                }
            }
        }

        private async void OnLiveCommandExecute(object obj)
        {
            this.IsVisible = false;
            // Both conditions are needed to skip the picker; on other login sources the terminal
            // picker opens even during a call.
            if (this._liveTalkingManager.CurrentLiveTalking != null &&
                this._platformManager.LoginSource == LoginSource.MobileDevice)
            {
                this.LiveCommandExecute?.Invoke(this, EventArgs.Empty);
                return;
            }

            var chooseTerminalViewModel = new ChooseTerminalPageViewModel();
            // The picker's TerminalSelected event drives OnLive, which sends the chosen terminal
            // into the chat.
            chooseTerminalViewModel.TerminalSelected += OnLive;
            await this._uiManager.ShowPageAsync<IChooseTerminalPageViewModel>(chooseTerminalViewModel);
        }

        private void OnLive(object sender, TerminalItemViewModel terminal)
        {
            // The content joins the terminal id and display name with a colon, so id "T1" and name
            // "Room 2" give "T1:Room 2".
            this._messageManager.SendMessage(new LiveMessageParameter(
                IdHelper.Generate<string>(), this._localChatTable.Id,
                terminal.Id + ":" + terminal.TerminalDisplayName));
        }

        private async void OnChooseImagesCommandExecute(object arg)
        {
            this.IsVisible = false;

            // An active call of any state blocks image sending, with the hint chosen by its mode.
            if (this._liveTalkingManager.CurrentLiveTalking != null)
            {
                if (_liveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech)
                    _uiManager.ShowHintMessage("SpeechChatingInProgress");
                else
                    _uiManager.ShowHintMessage("VideoChatingInProgress");
                return;
            }

            // The gallery page reports its picked paths through ImagesPicked, handled by
            // OnImagePicked.
            var galleryPageViewModel = new GalleryPageViewModel(true);
            galleryPageViewModel.ImagesPicked += OnImagePicked;
            await _uiManager.ShowPageAsync<IGalleryPageViewModel>(galleryPageViewModel);
        }

        private void OnImagePicked(object sender, global::System.Collections.Generic.IEnumerable<string> imagePaths)
        {
            // Sending runs on a thread-pool task so the picker callback returns at once.
            Task.Run(() =>
            {
                // The paths are enumerated once into an array, reusing the sequence if it is
                // already one, and each path is then sent as its own image message in order.
                var filePaths = imagePaths as string[] ?? imagePaths.ToArray();
                foreach (var imagePath in filePaths)
                {
                    SendMessageHelper.SendImageMessage(this._localChatTable.Id, imagePath);
                }
            });
        }
    }

}
