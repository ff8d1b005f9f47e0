/*
 * Shows the live ultrasound stream of a mobile machine session as one player view model, replaced
 * whenever the machine reports a new current live player. The constructor subscribes to
 * CurrentUsLivingChanged, and the handler builds a fresh player view model and assigns it on the
 * main dispatcher. The property setters end the previous player's live state before the swap. On
 * Android or iOS in aftersales mode the player goes to SinglePlayer; in every other case it goes
 * to Player.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class MobileUsLiveAreaViewModel : ViewModel
    {
        private readonly IPlatformManager _platformManager;
        private UsDualChannelPlayerViewModel _player;
        private TerminalPlayerViewModel _singlePlayer;
        private readonly Managers.LiveUS.MobileUltrasonicMachineLive _ultrasonicMachineLive;
        /// <summary>
        /// Set once in the constructor; on Android and iOS it decides which of the two player
        /// properties the handler fills.
        /// </summary>
        private bool _isAftersales;

        public UsDualChannelPlayerViewModel Player
        {
            get => _player;
            set
            {
                // Clearing IsLive on the outgoing view model before the swap leaves only the
                // newest player live; assigning the same instance again does nothing.
                if (_player != value)
                {
                    if (_player != null)
                    {
                        _player.IsLive = false;
                    }
                    _player = value;
                    OnPropertyChanged(() => Player);
                }
            }
        }

        public TerminalPlayerViewModel SinglePlayer
        {
            get => _singlePlayer;
            set
            {
                if (_singlePlayer != value)
                {
                    if (_singlePlayer != null)
                    {
                        _singlePlayer.IsLive = false;
                    }
                    _singlePlayer = value;
                    OnPropertyChanged(() => SinglePlayer);
                }
            }
        }

        public MobileUsLiveAreaViewModel(Managers.LiveUS.MobileUltrasonicMachineLive ultrasonicMachineLive, bool isAftersales = false)
        {
            _isAftersales = isAftersales;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _ultrasonicMachineLive = ultrasonicMachineLive;
            _ultrasonicMachineLive.CurrentUsLivingChanged += OnCurrentUsLivingChanged;
        }

        private void OnCurrentUsLivingChanged(object sender, IUsLivePlayer e)
        {
            // A null player is ignored, so the last assigned player view model stays in place.
            if (e != null)
            {
                if (_platformManager.OSType == OSType.Android || _platformManager.OSType == OSType.IOS)
                {
                    if (_isAftersales)
                    {
                        var terminalPlayer = new TerminalPlayerViewModel(e)
                        {
                            IsLive = true
                        };
                        _platformManager.MainDispatcher.Invoke(() => { SinglePlayer = terminalPlayer; });
                    }
                    else
                    {
                        _platformManager.MainDispatcher.Invoke(() => { Player = new UsDualChannelPlayerViewModel(e, null, true) { IsLive = true }; });
                    }
                }
                else
                {
                    _platformManager.MainDispatcher.Invoke(() => { Player = new UsDualChannelPlayerViewModel(e, null, true) { IsLive = true }; });
                }
            }
        }

        protected override void DoDispose()
        {
            // Ends the machine's live session, then detaches the handler so the machine stops
            // calling into this disposed view model.
            _ultrasonicMachineLive.CloseLive();
            _ultrasonicMachineLive.CurrentUsLivingChanged -= OnCurrentUsLivingChanged;
            base.DoDispose();
        }
    }
}
