/*
 * Shows one ultrasound terminal's live feed inside a chat and tracks the current terminal in
 * _currentTerminalId. PlayLive quits the previous feed and requests the new one on worker threads.
 * It then puts the result into either a cart player or a dual-channel player, chosen by the
 * result's runtime type; a feed that returns after the view was hidden or another terminal was
 * chosen is quit instead. ReloadPlayLiveFromRtcTerminalLive does the same synchronously for a
 * pending request stored on the RTC chat manager. The close command and disposal quit the current
 * feed, and visibility changes raise LiveOpenChangedEvent.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Types;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Enums;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common;
using Alsaren.vCloud.Common.Client.Shared.Plugins.CartSystem;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    public class ChatTeminalLiveViewModel : ViewModel
    {
        private readonly ILiveUSManager _liveUsManager;

        /// <summary>
        /// Null until the first request and empty after a close or a failed request; it is compared
        /// with the requested id to skip repeat requests and to detect stale results.
        /// </summary>
        private string _currentTerminalId;

        public event EventHandler LiveOpenChangedEvent;

        public ChatTeminalLiveViewModel() : base()
        {
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            CloseVideoCommand = new RelayCommand(CloseTerminalVideo);
            IsVisible = false;
        }
        private bool _isSelected;
        /// <summary>
        /// Set by each successful request to record which of UsCartMemberPlayer and
        /// UsDualChannelPlayer holds the feed; ReloadPlayLiveFromRtcTerminalLive always sets it
        /// false.
        /// </summary>
        public bool IsCartPlayer
        {
            get => _isCartPlayer;
            set
            {
                if (_isCartPlayer != value)
                {
                    _isCartPlayer = value;
                    OnPropertyChanged("IsCartPlayer");
                }
            }
        }

        private bool _isCartPlayer;

        private Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels.UsDualChannelPlayerViewModel _usDualChannelPlayer;

        /// <summary>
        /// 相關成員直播窗口的播放器
        /// </summary>
        public UsDualChannelPlayerViewModel UsDualChannelPlayer
        {
            get => _usDualChannelPlayer;
            // Switching players sets IsLive false on the old one before the change is announced
            // and true on the new one after it, so at most one dual-channel player held here is
            // live; assigning null only stops the old one.
            set
            {
                if (_usDualChannelPlayer != value)
                {
                    if (UsDualChannelPlayer != null)
                    {
                        UsDualChannelPlayer.IsLive = false;
                    }
                    _usDualChannelPlayer = value;
                    OnPropertyChanged(() => UsDualChannelPlayer);
                    if (UsDualChannelPlayer != null)
                    {
                        UsDualChannelPlayer.IsLive = true;
                    }
                }
            }
        }

        private UsCartLivePlayerViewModel _usCartMemberPlayer;

        public UsCartLivePlayerViewModel UsCartMemberPlayer
        {
            get => _usCartMemberPlayer;
            // Uses the same IsLive hand-over as UsDualChannelPlayer, applied to the cart player.
            set
            {
                if (_usCartMemberPlayer != value)
                {
                    if (UsCartMemberPlayer != null)
                    {
                        UsCartMemberPlayer.IsLive = false;
                    }
                    _usCartMemberPlayer = value;
                    OnPropertyChanged(() => UsCartMemberPlayer);
                    if (UsCartMemberPlayer != null)
                    {
                        UsCartMemberPlayer.IsLive = true;
                    }
                }
            }
        }

        public ICommand CloseVideoCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Hides the view first, quits the current terminal on a worker thread when one is set, and
        /// then clears the id so that PlayLive will accept that terminal again.
        /// </summary>
        private async void CloseTerminalVideo()
        {
            this.IsVisible = false;
            if (string.IsNullOrEmpty(_currentTerminalId) == false)
            {
                await Task.Run(() =>
                {
                    _liveUsManager.UltrasonicMachineLive.QuitLive(_currentTerminalId, FeatureSource.Community);
                });
            }
            this._currentTerminalId = string.Empty;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Raises LiveOpenChangedEvent from the visibility hook so listeners learn when the live
        /// view opens or closes.
        /// </summary>
        protected override void OnIsVisible()
        {
            this.LiveOpenChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public async Task PlayLive(Interfaces.ILiveMessageViewModel viewModel, string messageId)
        {
            //播放chattable會先進入這里
            if (_currentTerminalId == viewModel.TerminalId)
                return;
            // Shown before any request. The previous terminal is quit even when none is set, so on
            // the first call QuitLive receives null.
            this.IsVisible = true;
            await Task.Run(()=>
            {
                _liveUsManager.UltrasonicMachineLive.QuitLive(_currentTerminalId, FeatureSource.Community);
            });

            var terminalId = viewModel.TerminalId;
            // Recorded before the request returns, so a later PlayLive or close during the await
            // changes it and marks this result stale. Example: PlayLive(A) is waiting when
            // PlayLive(B) sets the id to B; A's feed then fails the check below and is quit.
            _currentTerminalId = terminalId;
            var result = await Task.Run(()=>
            {
                var terminal = new Managers.Interfaces.Data.TerminalInfo() { Id = terminalId };
                return _liveUsManager.UltrasonicMachineLive.RequestLive(terminal, FeatureSource.Community, messageId, "");
            });

            // A feed that arrives after the video was closed or another terminal was chosen is quit.
            if (!IsVisible || _currentTerminalId != terminalId)
            {
                if (result != null)
                {
                    await Task.Run(() =>
                    {
                        _liveUsManager.UltrasonicMachineLive.QuitLive(terminalId, FeatureSource.Community);
                    });
                }
                return;
            }

            if (result != null)
            {
                // An exact type test: a UsCartChannelPlayer result goes to the cart player, and
                // any other result goes to a dual-channel player.
                if (result.GetType() == typeof(UsCartChannelPlayer))
                {
                    UsCartMemberPlayer = new UsCartLivePlayerViewModel(result);
                    IsCartPlayer = true;
                }
                else
                {
                    UsDualChannelPlayer = new UsDualChannelPlayerViewModel(result, null, false);
                    IsCartPlayer = false;
                }
            }
            else
            {
                // The id is cleared so the same terminal can be asked for again.
                _currentTerminalId = string.Empty;
                // Clearing both players also stops the old ones through their setters.
                UsDualChannelPlayer = null;
                UsCartMemberPlayer = null;
            }
        }

        /// <summary>
        /// Consumes a terminal live request left on the RTC chat manager. It runs only when
        /// TerminalInfo and TerminalLiveMessageId are both non-null, and an empty message id still
        /// passes that check. After requesting, it clears both values so the same request is not
        /// replayed. It blocks the calling thread, including a one-second sleep, and always uses a
        /// dual-channel player.
        /// </summary>
        public void ReloadPlayLiveFromRtcTerminalLive()
        {
            var rtcChatManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            var terminalInfo = rtcChatManager.TerminalInfo;
            var messageId = rtcChatManager.TerminalLiveMessageId;
            if (terminalInfo == null || messageId == null)
                return;

            //播放chattable會先進入這里
            if (_currentTerminalId == terminalInfo.Id)
                return;

            this.IsVisible = true;
            System.Threading.Thread.Sleep(1000);
            _currentTerminalId = terminalInfo.Id;
            var result = _liveUsManager.UltrasonicMachineLive.RequestLive(terminalInfo, FeatureSource.Community, messageId, "");

            if (result != null)
            {
                UsDualChannelPlayer = new UsDualChannelPlayerViewModel(result, null, false);
                IsCartPlayer = false;
            }
            rtcChatManager.TerminalInfo = null;
            rtcChatManager.TerminalLiveMessageId = string.Empty;
        }

        /// <summary>
        /// Base disposal runs first, then the current feed is quit synchronously and the view is
        /// hidden; an exception from any step is logged, not rethrown, and skips the remaining
        /// steps.
        /// </summary>
        protected override void DoDispose()
        {
            try
            {
                base.DoDispose();
                _liveUsManager.UltrasonicMachineLive.QuitLive(_currentTerminalId, FeatureSource.Community);
                this.IsVisible = false;
            }
            catch(Exception ex)
            {
                Logger.WriteLineError(string.Format(@"live view model : {0}", ex));
            }
        }
    }
}
