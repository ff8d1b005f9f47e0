/*
 * Shows one terminal's live feed inside a chat. It asks the LiveUS manager's ultrasonic machine
 * live for a stream, wraps the result in a dual-channel player, and quits the stream when the view
 * is closed or disposed. _currentTerminalId is the shared state every method reads: it blocks
 * repeat requests, names the stream to quit, and lets PlayLive drop a result that comes back after
 * the view was closed or moved to another terminal. Visibility changes are passed on through
 * LiveOpenChangedEvent.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatTeminalLiveViewModel : ViewModel
    {
        private readonly ILiveUSManager _liveUsManager;

        public event EventHandler LiveOpenChangedEvent;

        /// <summary>
        /// Id of the terminal whose live was last requested; null or empty means none, and every
        /// QuitLive call is aimed at this value.
        /// </summary>
        private string _currentTerminalId;
        
        private bool _isSelected;
        
        private UsDualChannelPlayerViewModel _usDualChannelPlayer;
        public UsDualChannelPlayerViewModel UsDualChannelPlayer
        {
            get => _usDualChannelPlayer;
            // The old player is switched off before the swap and the new one switched on after it,
            // so at most one player held here is marked live; assigning null only switches the old
            // one off.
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
        public ICommand CloseVideoCommand { get; private set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public ChatTeminalLiveViewModel()
        {
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();

            CloseVideoCommand = new RelayCommand(CloseTerminalVideo);

            // The panel starts hidden and only becomes visible once a live is requested.
            IsVisible = false;
        }
        protected override void OnIsVisible()
        {
            // Fires on every visibility change, both opening and closing, with empty args;
            // listeners must read IsVisible themselves.
            LiveOpenChangedEvent?.Invoke(this, EventArgs.Empty);
        }
        private async void CloseTerminalVideo()
        {
            // Hiding first matters: a PlayLive still awaiting RequestLive sees IsVisible false
            // when it resumes and quits the stream it just got instead of showing it.
            IsVisible = false;

            if (!string.IsNullOrEmpty(_currentTerminalId))
            {
                await Task.Run(() =>
                {
                    _liveUsManager.UltrasonicMachineLive.QuitLive(_currentTerminalId, FeatureSource.Chat);
                });
            }
            // Clearing the id lets the same terminal be requested again after a close.
            _currentTerminalId = string.Empty;
        }

        /// <summary>
        /// Asking for the terminal already playing does nothing, so repeated taps do not restart
        /// the feed.
        /// </summary>
        /// <summary>
        /// Resumes a terminal live handed over by the RTC chat manager (from 007S's copy, which the taken
        /// ChatLiveTalkingViewModel calls). It blocks the calling thread, so it is not for the UI thread.
        /// </summary>
        public void ReloadPlayLiveFromRtcTerminalLive()
        {
            var rtcChatManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            var terminalInfo = rtcChatManager.TerminalInfo;
            var messageId = rtcChatManager.TerminalLiveMessageId;
            // Nothing happens when the handoff is incomplete or names the terminal already shown;
            // in that case the handoff data is also left in place.
            if (terminalInfo == null || messageId == null || _currentTerminalId == terminalInfo.Id)
                return;
            IsVisible = true;
            _currentTerminalId = terminalInfo.Id;
            // Runs on the calling thread; a null result leaves the previous player in place while
            // the id already points at the new terminal.
            var result = _liveUsManager.UltrasonicMachineLive.RequestLive(terminalInfo, FeatureSource.Chat, messageId, "", false, false);
            if (result != null)
            {
                UsDualChannelPlayer = new UsDualChannelPlayerViewModel(result, null, false);
            }
            // The handoff data is cleared even when the request failed, so the same live is never replayed.
            rtcChatManager.TerminalInfo = null;
            rtcChatManager.TerminalLiveMessageId = string.Empty;
        }

        public async Task PlayLive(ILiveMessageViewModel viewModel, string messageId)
        {
            if (_currentTerminalId == viewModel.TerminalId)
            {
                return;
            }
            IsVisible = true;

            // On the first call _currentTerminalId is still null, and that value is passed to
            // QuitLive as it is.
            await Task.Run(() => 
            {
                _liveUsManager.UltrasonicMachineLive.QuitLive(_currentTerminalId, FeatureSource.Chat);
            });
            var terminalId = viewModel.TerminalId;
            // Set before the request is awaited, so a later PlayLive or a close can be detected
            // afterwards through the check below.
            _currentTerminalId = terminalId;

            var livePlayer = await Task.Run(() =>
            {
                return _liveUsManager.UltrasonicMachineLive.RequestLive(
                    new TerminalInfo { Id = terminalId },
                    FeatureSource.Chat,
                    messageId,
                    "",
                    false, false);
            });

            // Example: PlayLive(A) is awaiting RequestLive when PlayLive(B) sets the id to B; A's
            // result then fails this check, so A's stream is quit and B's is kept.
            if (!IsVisible || _currentTerminalId != terminalId)
            {
                if (livePlayer != null)
                {
                    await Task.Run(() =>
                    {
                        _liveUsManager.UltrasonicMachineLive.QuitLive(terminalId, FeatureSource.Chat);
                    });
                }
                return;
            }

            // If no player comes back, the view stays visible, the old player is removed and the id
            // is cleared so the same terminal can be asked for again.
            if(livePlayer != null)
            {
                UsDualChannelPlayer = new UsDualChannelPlayerViewModel(livePlayer,null,false);
            }
            else
            {
                _currentTerminalId = string.Empty;
                UsDualChannelPlayer = null;
            }
        }

        protected override void DoDispose()
        {
            // Quits the current stream and hides the panel; any exception here is logged and not
            // rethrown, so disposal never fails.
            try
            {
                base.DoDispose();

                _liveUsManager.UltrasonicMachineLive.QuitLive(_currentTerminalId, FeatureSource.Chat);

                IsVisible = false;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"live view model : {ex}");
            }
        }
    }
}
