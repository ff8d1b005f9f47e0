/*
 * Presents one ultrasound terminal as a bindable item, deriving an online flag, model, display
 * name, description and avatar from a TerminalInfo and refreshing them when the info is replaced
 * or the account manager reports a change for the same terminal id. Selecting the item asks the
 * LiveUS manager to start a live session and deselecting quits it, unless the manager is
 * refreshing its terminal list. The play command opens the live video page, which on PC is one
 * shared multi-live page and on other platforms a new single-terminal page. The account manager
 * subscription is made in the constructor and removed in DoDispose.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class TerminalViewModel : ViewModel
    {
        readonly IUIManager _uiManager;
        readonly IAccountManager _accountManager;
        readonly ILiveUSManager _liveUsManager;
        readonly string _terminalId;
        TerminalInfo _terminalInfo;
        bool _isTerminalOnline;
        byte[] _terminalAvatar;
        string _terminalModel;
        string _terminalDisplayName;
        bool _isSelected;
        /// <summary>
        /// Shared by every instance and created on the first PC play, so all terminals open the
        /// same multi-live page.
        /// </summary>
        public static MultiLivePageViewModel MultiLivePageViewModel { get; set; }

        public TerminalInfo CurrentTerminalInfo
        {
            get { return _terminalInfo; }
            // Every assignment, even of the same object, runs OnTerminalChanged and so reloads the
            // avatar.
            set
            {
                _terminalInfo = value;
                OnTerminalChanged();
            }
        }

        public bool DisplayMenu { get; }

        public bool IsTerminalOnline
        {
            get { return _isTerminalOnline; }
            set
            {
                _isTerminalOnline = value;
                OnPropertyChanged(() => IsTerminalOnline);
            }
        }

        public byte[] TerminalAvatar
        {
            get { return _terminalAvatar; }
            set
            {
                _terminalAvatar = value;
                OnPropertyChanged(() => TerminalAvatar);
            }
        }

        public string TerminalModel
        {
            get { return _terminalModel; }
            set
            {
                _terminalModel = value;
                OnPropertyChanged(() => TerminalModel);
            }
        }

        public string TerminalDisplayName
        {
            get { return _terminalDisplayName; }
            set
            {
                _terminalDisplayName = value;
                this.OnPropertyChanged(nameof(TerminalDisplayName));
            }
        }

        public string TerminalDescription
        {
            // Joins whichever parts are non-empty, for example name "Room 1" and model "M5" give
            // "Room 1 (M5)", only the name gives "Room 1", and neither gives an empty string.
            get
            {
                if (!string.IsNullOrEmpty(_terminalDisplayName) && !string.IsNullOrEmpty(_terminalModel))
                {
                    return $"{_terminalDisplayName} ({_terminalModel})";
                }
                else if (!string.IsNullOrEmpty(_terminalDisplayName))
                {
                    return _terminalDisplayName;
                }
                else if (!string.IsNullOrEmpty(_terminalModel))
                {
                    return _terminalModel;

                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public ICommand ShareVideoCommand { get; }
        public ICommand PlayVideoCommand { get; }

        public string Id => _terminalId;
        public TerminalViewModel(TerminalInfo terminalInfo, bool  displayMenu)
        {
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // Removed again in DoDispose, since the account manager's event would otherwise keep
            // calling this instance.
            _accountManager.TermianlInfoChanged += OnTermianlInfoChanged;
            this._terminalId = terminalInfo.Id;
            this.CurrentTerminalInfo = terminalInfo;
            DisplayMenu = displayMenu;
            // Online here means connected and with terminal or camera live enabled, so a connected
            // terminal with both live flags off counts as offline.
            this.IsTerminalOnline = terminalInfo.IsOnline && (terminalInfo.TerminalLiveEnabled || terminalInfo.CameraLiveEnabled);
            this.TerminalModel = terminalInfo.Model;
            this.TerminalDisplayName = terminalInfo.TerminalDisplayName;
            this.SetTerminalAvatar(terminalInfo);
            this.PlayVideoCommand = new RelayCommand(PlayVideo);
            this.ShareVideoCommand = new RelayCommand(ShareVideo);
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Re-setting the current value returns early, so no second live request or quit is
                // made.
                if (_isSelected == value)
                {
                    return;
                }
                // While the manager refreshes terminals only the flag changes and no live session
                // is started or quit.
                if (!_liveUsManager.IsRefreshingTerminals)
                {
                    if (value)
                    {
                        var livePlayer = _liveUsManager.UltrasonicMachineLive.RequestLive(CurrentTerminalInfo, FeatureSource.Live);
                        // A refused live request leaves the item unselected and raises no change,
                        // so callers can read IsSelected back to see whether selection took.
                        if (livePlayer == null)
                        {
                            return;
                        }
                    }
                    else
                    {
                        this._liveUsManager.UltrasonicMachineLive.QuitLive(_terminalId, FeatureSource.Live);
                    }
                }
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Updates the flag and the binding without requesting or quitting live, for keeping the
        /// item in step with a session changed elsewhere.
        /// </summary>
        public void OnlyRefreshSelected(bool isSelected)
        {
            _isSelected = isSelected;
            OnPropertyChanged(() => IsSelected);
        }

        private void OnTerminalChanged()
        {
            IsTerminalOnline = _terminalInfo.IsOnline && (_terminalInfo.TerminalLiveEnabled || _terminalInfo.CameraLiveEnabled);
            TerminalModel = _terminalInfo.Model;
            TerminalDisplayName = _terminalInfo.TerminalDisplayName;
            SetTerminalAvatar(_terminalInfo);
        }

        private void OnTermianlInfoChanged(object sender, TerminalInfoChangedArgs e)
        {
            // Events for other terminals are ignored.
            if (_terminalId == e.TerminalId)
            {
                // The description is written into the shared TerminalInfo object, and the display
                // name is then read back from that object rather than from the event.
                CurrentTerminalInfo.Description = e.Description;
                TerminalDisplayName = CurrentTerminalInfo.TerminalDisplayName;
                // A recommended poster name takes priority; otherwise the first Small cover image
                // in the event is used, and with none the current avatar stays.
                if (!string.IsNullOrEmpty(e.RecommendedPosterName))
                {
                    TerminalAvatar = LoadImageHelper.LoadImageBytes(e.RecommendedPosterName, false);
                }
                else
                {
                    foreach(var item in e.Items)
                    {
                        if(item.IamgeType== CoverIamgeType.Small)
                        {
                            TerminalAvatar = item.ImageData;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Async void, so the constructor and OnTerminalChanged return before a cover image
        /// download finishes and the avatar arrives later through its property change.
        /// </summary>
        private async void SetTerminalAvatar(TerminalInfo terminalInfo)
        {
            // A blank file token gives the default avatar, a recommended poster is loaded by its
            // token, and any other token is fetched as a cover image.
            if (String.IsNullOrWhiteSpace(terminalInfo.FileToken))
            {
                TerminalAvatar = LoadImageHelper.LoadDefaultTerminalAvatar();
            }
            else
            {
                if (terminalInfo.IsRecommendedPoster)
                {
                    TerminalAvatar = LoadImageHelper.LoadImageBytes(terminalInfo.FileToken, false);
                }
                else
                {
                    var liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
                    TerminalAvatar = await liveUsManager.GetCoverImage(terminalInfo.FileToken, true);
                }
            }
        }


        /// <summary>
        /// Public entry with the same three-way avatar choice as SetTerminalAvatar, for callers
        /// outside this class.
        /// </summary>
        public async void LoadTerminalAvatar(TerminalInfo terminalInfo)
        {
            if (String.IsNullOrWhiteSpace(terminalInfo.FileToken))
            {
                TerminalAvatar = LoadImageHelper.LoadDefaultTerminalAvatar();
            }
            else
            {
                if (terminalInfo.IsRecommendedPoster)
                {
                    TerminalAvatar = LoadImageHelper.LoadImageBytes(terminalInfo.FileToken, false);
                }
                else
                {
                    var liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
                    TerminalAvatar = await liveUsManager.GetCoverImage(terminalInfo.FileToken, true);
                }
            }
        }


        private async void PlayVideo()
        {
            try
            {
                var cm = AppManager.Instance.GetManager<IvCloudClientManager>();
                // Without a server connection only a hint is shown; an offline terminal does
                // nothing at all.
                if(!cm.IsConnected)
                {
                    _uiManager.ShowHintMessage("NetworkDisconnection");
                    return;
                }
                if(this.IsTerminalOnline)
                {
                    var liveUsMananger = AppManager.Instance.GetManager<ILiveUSManager>();
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    // Only the PC page is cached.
                    var needCache = (platformManager.OSType == OSType.PC);
					var terminalId = this.CurrentTerminalInfo.Id;
					if (platformManager.OSType == OSType.PC)
					{
						if (TerminalViewModel.MultiLivePageViewModel == null)
						{
							TerminalViewModel.MultiLivePageViewModel = new MultiLivePageViewModel();
						}
						var terminalVm = TerminalViewModel.MultiLivePageViewModel.Terminals.FirstOrDefault(t => t.CurrentTerminalInfo.Id == terminalId);
						if (terminalVm != null)
						{
							// Selecting the matching item in the shared page starts its live
							// session through the IsSelected setter.
							terminalVm.IsSelected = true;
						}
						// The page opens only if selection took, so a refused live request or a
						// terminal missing from the shared page opens nothing.
						if (terminalVm != null && terminalVm.IsSelected)
						{
							await _uiManager.ShowPageAsync<ITerminalVideoPageViewModel>(TerminalViewModel.MultiLivePageViewModel, needCache);
						}
					}else
					{
						// Other platforms build a fresh single-terminal page for each play.
						var viewmodel = new LivePageViewModel(terminalId, this.TerminalDisplayName, this.CurrentTerminalInfo);
                        await _uiManager.ShowPageAsync<ITerminalVideoPageViewModel>(viewmodel, needCache);
					}
                }
            }
            catch (Exception ex)
            {
                // The method is async void, so failures are logged here instead of reaching the
                // command.
                Logger.WriteLineError($"Play video error:{ex}");
            }
        }

        private async void ShareVideo()
        {
            try
            {
                // The share page gets a one-element id array holding only this terminal.
                await this._uiManager.ShowPageAsync<IShareTerminalsPageViewModel>(new ShareTerminalsPageViewModel(new string[] { this.CurrentTerminalInfo.Id }), false, false);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ShareVideo ex:{e}");
            }
        }
        protected override void DoDispose()
        {
            base.DoDispose();
            _accountManager.TermianlInfoChanged -= OnTermianlInfoChanged;
        }
    }
}
