/*
 * Represents one terminal in the live-ultrasound lists. It mirrors the terminal's online state,
 * model, display name and cover image into bindable properties, and turns selection into requests
 * to start or quit a live stream. Data comes from the TerminalInfo given at construction or later
 * through CurrentTerminalInfo, and from the account manager's TermianlInfoChanged event filtered
 * by terminal id. The avatar comes from the file token: a default image, a locally loaded
 * recommended poster, or a cover image fetched asynchronously. PlayVideoCommand opens the live
 * page, sharing one MultiLivePageViewModel among all instances on PC, and ShareVideoCommand opens
 * the share page.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using System.Linq.Expressions;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class TerminalViewModel : ViewModel
    {
        #region fields

        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;
        private readonly ILiveUSManager _liveUsManager;
        /// <summary>
        /// Fixed from the constructor's TerminalInfo; event matching and QuitLive use it even if
        /// CurrentTerminalInfo is replaced later.
        /// </summary>
        private readonly string _terminalId;
        private TerminalInfo _terminalInfo;
        private bool _isTerminalOnline = false;
        private Byte[] _terminalAvatar;
        private string _terminalModel;
        private string _terminalDisplayName;
        private bool _isSelected;

        #endregion

        #region properties

        /// <summary>
        /// Static, so every TerminalViewModel shares one multi-live page view model; PlayVideo
        /// creates it on first use on PC.
        /// </summary>
        public static MultiLivePageViewModel MultiLivePageViewModel { get; set; }

        public TerminalInfo CurrentTerminalInfo
        {
            get
            {
                return _terminalInfo;
            }
            set
            {
                // A new info refreshes online state, model, display name and avatar through
                // OnTerminalChanged; there is no equality check, so assigning the same object
                // refreshes again.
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

        public Byte[] TerminalAvatar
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
                OnPropertyChanged("TerminalDisplayName");
            }
        }

        /// <summary>
        /// Name "A" with model "B" gives "A (B)"; only a name gives "A", only a model gives "B",
        /// and neither gives an empty string.
        /// </summary>
        public string TerminalDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(_terminalDisplayName) && !string.IsNullOrEmpty(_terminalModel))
                {
                    return _terminalDisplayName + " (" + _terminalModel + ")";
                }
                else if (!string.IsNullOrEmpty(_terminalDisplayName))
                {
                    return _terminalDisplayName;
                }
                else if (!string.IsNullOrEmpty(_terminalModel))
                {
                    return _terminalModel;
                }
                return string.Empty;
            }
        }

        public ICommand ShareVideoCommand { get; }
        public ICommand PlayVideoCommand { get; }

        #endregion

        #region interface

        public string Id => _terminalId;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return ;
                }

                // While the manager reports it is refreshing terminals, only the flag changes and
                // no live request or quit is sent.
                if (!_liveUsManager.IsRefreshingTerminals)
                {
                    if (value)
                    {
                        // A null result from RequestLive means live was not granted; the setter
                        // returns before storing, so IsSelected stays false and no notification
                        // fires.
                        if (_liveUsManager.UltrasonicMachineLive.RequestLive(CurrentTerminalInfo, FeatureSource.MultiLive) == null)
                        {
                            return ;
                        }
                    }
                    else 
                    {
                        // Deselecting quits this terminal's stream for the multi-live feature
                        // before the flag is cleared.
                        _liveUsManager.UltrasonicMachineLive.QuitLive(_terminalId, FeatureSource.MultiLive);
                    }
                }

                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }
      
        
        #endregion

        public TerminalViewModel(TerminalInfo terminalInfo, bool displayMenu = false)
        {
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
#pragma warning disable CS0618 // Type or member is obsolete
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
#pragma warning restore CS0618 // Type or member is obsolete
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // Kept for the lifetime of the view model and removed in DoDispose.
            _accountManager.TermianlInfoChanged += OnTermianlInfoChanged;
            _terminalId = terminalInfo.Id;
            CurrentTerminalInfo = terminalInfo;
            DisplayMenu = displayMenu;

            // A terminal counts as online only when it is online and terminal live or camera live
            // is enabled; IsOnline true with both flags false gives false.
            IsTerminalOnline = terminalInfo.IsOnline && (terminalInfo.TerminalLiveEnabled || terminalInfo.CameraLiveEnabled);
            TerminalModel = terminalInfo.Model;
            TerminalDisplayName = terminalInfo.TerminalDisplayName;
            SetTerminalAvatar(terminalInfo);
            PlayVideoCommand = new RelayCommand(PlayVideo);
            ShareVideoCommand = new RelayCommand(ShareVideo);
        }

        /// <summary>
        /// Updates the flag and notifies bindings without requesting or quitting live, unlike the
        /// IsSelected setter.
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
                // The new description is written into the current TerminalInfo object first, then
                // the display name is read back from that object.
                CurrentTerminalInfo.Description = e.Description;
                TerminalDisplayName = CurrentTerminalInfo.TerminalDisplayName;
                // A recommended poster name takes priority. Otherwise the first cover item of type
                // Small becomes the avatar, and if no item is Small the avatar stays unchanged.
                if (!string.IsNullOrEmpty(e.RecommendedPosterName))
                {
                    TerminalAvatar = LoadImageHelper.LoadImageBytes(e.RecommendedPosterName);
                }
                else
                {
                    foreach (TerminalCoverImageItem item in e.Items)
                    {
                        if (item.IamgeType == CoverIamgeType.Small)
                        {
                            TerminalAvatar = item.ImageData;
                            break;
                        }
                    }
                }
            }
        }

        private async void SetTerminalAvatar(TerminalInfo terminalInfo)
        {
            // An empty or whitespace token gives the default avatar, and a recommended poster is
            // loaded locally from the token. Only other tokens trigger the asynchronous cover
            // image fetch.
            if (string.IsNullOrWhiteSpace(terminalInfo.FileToken))
            {
                TerminalAvatar = LoadImageHelper.LoadDefaultTerminalAvatar();
                return;
            }
            if (terminalInfo.IsRecommendedPoster)
            {
                TerminalAvatar = LoadImageHelper.LoadImageBytes(terminalInfo.FileToken);
                return;
            }

            // Being async void, callers such as the constructor do not wait for this;
            // TerminalAvatar is set when the fetch completes.
            TerminalAvatar = await AppManager.Instance.GetManager<ILiveUSManager>().GetCoverImage(
                terminalInfo.FileToken, true);
        }

        /// <summary>
        /// Makes the same three-way choice as SetTerminalAvatar, so callers can reload the avatar
        /// from any TerminalInfo without replacing CurrentTerminalInfo.
        /// </summary>
        public async void LoadTerminalAvatar(TerminalInfo terminalInfo)
        {
            if (string.IsNullOrWhiteSpace(terminalInfo.FileToken))
            {
                TerminalAvatar = LoadImageHelper.LoadDefaultTerminalAvatar();
                return;
            }

            if (terminalInfo.IsRecommendedPoster)
            {
                TerminalAvatar = LoadImageHelper.LoadImageBytes(terminalInfo.FileToken);
                return;
            }

            TerminalAvatar = await AppManager.Instance.GetManager<ILiveUSManager>().GetCoverImage(
                terminalInfo.FileToken, true);
        }

        private async void PlayVideo()
        {
            try
            {
                // Without a server connection a hint is shown and nothing opens; an offline
                // terminal returns silently.
                if (!AppManager.Instance.GetManager<IvCloudClientManager>().IsConnected)
                {
                    _uiManager.ShowHintMessage("NetworkDisconnection");
                    return;
                }

                if (!IsTerminalOnline)
                {
                    return;
                }

                var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                IPlatformManager platform = AppManager.Instance.GetManager<IPlatformManager>();
                // The page header is shown only on PC.
                bool isDisplayHeader = platform.OSType == OSType.PC;

                string terminalId = CurrentTerminalInfo.Id;
                if (platform.OSType == OSType.PC)
                {
                    if (MultiLivePageViewModel == null)
                    {
                        MultiLivePageViewModel = new MultiLivePageViewModel();
                    }

                    TerminalViewModel terminalViewModel = MultiLivePageViewModel.Terminals.FirstOrDefault(t => t.CurrentTerminalInfo.Id == terminalId);
                    if (terminalViewModel != null)
                    {
                        // Setting IsSelected on the shared page's matching entry runs RequestLive.
                        // The page opens only if that selection held, so a refused request or a
                        // terminal missing from the list opens nothing.
                        terminalViewModel.IsSelected = true;
                    }
                    if (terminalViewModel != null && terminalViewModel.IsSelected)
                    {
                        await _uiManager.ShowPageAsync<ITerminalVideoPageViewModel>(MultiLivePageViewModel, isDisplayHeader, true);
                    }
                }
                else
                {
                    // On other platforms a fresh live page view model is built on each call; if it
                    // selected no terminal, the page is not shown.
                    LivePageViewModel viewModel = new LivePageViewModel(terminalId, TerminalDisplayName, CurrentTerminalInfo);
                    if (viewModel.SelectedTerminal == null)
                    {
                        return;
                    }
                    await _uiManager.ShowPageAsync<ITerminalVideoPageViewModel>(viewModel, isDisplayHeader, true);
                }
            }
            catch (Exception ex)
            {
                // Failures, including those from the awaited navigation, are logged here instead
                // of escaping the async void method.
                Logger.WriteLineError($"Play video error:{ex}");
            }
        }

        private async void ShareVideo()
        {
            try
            {
                // The share page receives a one-element array holding this terminal's id.
                IShareTerminalsPageViewModel viewModel = new ShareTerminalsPageViewModel(new string[] { CurrentTerminalInfo.Id });
                await _uiManager.ShowPageAsync<IShareTerminalsPageViewModel>(viewModel, false, false);
                return;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ShareVideo ex:{ex}");
            }
        }


        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaching stops the account manager from calling into this disposed view model.
            _accountManager.TermianlInfoChanged -= OnTermianlInfoChanged;
        }
    }
}
