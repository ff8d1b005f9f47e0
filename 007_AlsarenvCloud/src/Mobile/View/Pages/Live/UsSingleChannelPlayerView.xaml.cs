/*
 * Shows one terminal's live video in a large player inside this Grid. Setting the bindable IsLive
 * property subscribes to, or unsubscribes from, the frame event of the TerminalPlayerViewModel
 * found in BindingContext. On start it clears the player, shows a loading indicator and widens the
 * player area to span two columns. Each received frame goes to the player unless a switch is
 * flagged, and while loading is visible the indicator is hidden through the main dispatcher.
 */
namespace Alsaren.vCloud.Mobile.View.Pages.Live {
    using Alsaren.IUS.Common;
    using Alsaren.vCloud.Common.Client.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
    using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
    using Alsaren.vCloud.Mobile.Utilities;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsSingleChannelPlayerView : Grid {
        
        /// <summary>
        /// Defaults to false and binds two-way; OnIsLiveChanged runs only when the stored value
        /// actually changes.
        /// </summary>
        public static readonly BindableProperty IsLiveProperty = 
                BindableProperty.Create("IsLive", typeof(bool), typeof(UsSingleChannelPlayerView), false, BindingMode.TwoWay, null, OnIsLiveChanged);
        
        private readonly vCloud.Common.Client.Managers.Interfaces.ILiveUSManager _liveUsManager;
        
        private readonly vCloud.Common.Client.Common.Interfaces.IPlatformManager _platformManager;
        
        private readonly vCloud.Common.Client.Managers.Interfaces.IScreenStatusManager _screenStatusManager;
        
        private ClickHelper _clickHelper = new ClickHelper();
        
        private TerminalPlayerViewModel _viewModel;
        
        private bool _isRevert;
        
        /// <summary>
        /// While true, incoming frames are dropped instead of being drawn.
        /// </summary>
        private bool _isSwitching;
        
        public UsSingleChannelPlayerView() {
            this.InitializeComponent();
            this._liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this._screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
        }
        
        public bool IsLive {
            get => (bool)this.GetValue(IsLiveProperty);
            set => this.SetValue(IsLiveProperty, value);
        }
        
        private static void OnIsLiveChanged(BindableObject bindable, object oldValue, object newValue) {
            UsSingleChannelPlayerView instance = bindable as UsSingleChannelPlayerView;
            if ((instance != null)) {
                instance.IsLiveChanged();
            }
        }
        
        /// <summary>
        /// Both branches read the view model from the current BindingContext, so subscribe and
        /// unsubscribe act on whatever is bound at that moment; a context of another type makes
        /// either branch do nothing.
        /// </summary>
        private void IsLiveChanged() {
            if (this.IsLive) {
                this._viewModel = this.BindingContext as TerminalPlayerViewModel;
                if ((this._viewModel != null)) {
                    this._viewModel.TerminalFrameDataReceived += this.OnTerminalFrameDataReceived;
                    TerminalInfo terminalInfo = this._viewModel.Terminal;
                    // Passing null drops any earlier frame, so the loading indicator sits over an
                    // empty player until new data arrives.
                    this.BigPlayer.SetCurrentFrame(null);
                    this.BigPlayerLoading.IsVisible = true;
                    this.BigPlayerArea.SetValue(Grid.ColumnSpanProperty, 2);
                }
                return;
            }
            this._viewModel = this.BindingContext as TerminalPlayerViewModel;
            if ((this._viewModel != null)) {
                this._viewModel.TerminalFrameDataReceived -= this.OnTerminalFrameDataReceived;
            }
        }
        
        private void OnTerminalFrameDataReceived(object sender, Alsaren.vCloud.Push.Configuration.VideoFrameData e) {
            if (this._isSwitching) {
                return;
            }
            this.HandleBigImageData(e);
        }
        
        private void HandleBigImageData(Alsaren.vCloud.Push.Configuration.VideoFrameData e) {
            if (this.BigPlayerLoading.IsVisible) {
                // The visibility check runs outside the dispatcher, so several frames can queue
                // the same hide before it takes effect, which only sets false again.
                this._platformManager.MainDispatcher.Invoke(() => {
                    this.BigPlayerLoading.IsVisible = false;
                });
            }
            this.BigPlayer.SetCurrentFrame(e);
        }
    }
}
