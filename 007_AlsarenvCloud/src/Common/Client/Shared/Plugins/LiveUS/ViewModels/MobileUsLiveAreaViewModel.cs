/*
 * Shows the one current live ultrasound player for the mobile page. It subscribes to the live
 * object's CurrentUsLivingChanged event, and on each change it builds a new
 * UsDualChannelPlayerViewModel on the main dispatcher and assigns it to Player. Replacing Player
 * marks the previous player as no longer live. Disposal closes the live session and removes the
 * subscription.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class MobileUsLiveAreaViewModel : ViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly MobileUltrasonicMachineLive _ultrasonicMachineLive;
        #region Property

        private UsDualChannelPlayerViewModel _player;
        /// <summary>
        /// 当前播放实体
        /// </summary>
        public UsDualChannelPlayerViewModel Player
        {
            get => _player;
            set
            {
                // The outgoing player gets IsLive = false before it is replaced, so only the
                // newest player stays marked live.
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
        #endregion

        #region Constructor

        /// <summary>
        /// 超声播放视图模型的构造函数
        /// </summary>
        /// <param name="ultrasonicMachineLive">直播超声实体</param>
        public MobileUsLiveAreaViewModel(MobileUltrasonicMachineLive ultrasonicMachineLive)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _ultrasonicMachineLive = ultrasonicMachineLive;

            // The handler stays attached until DoDispose removes it, so this view model keeps
            // reacting to changes until it is disposed.
            _ultrasonicMachineLive.CurrentUsLivingChanged += OnCurrentUsLivingChanged;
        }
        #endregion

        #region function

        /// <summary>
        /// 当前直播发生变化
        /// </summary>
        private void OnCurrentUsLivingChanged(object sender, IUsLivePlayer e)
        {
            // Assignment goes through the main dispatcher so the bound Player changes on the UI
            // thread. Each change creates a fresh view model, even for the same terminal.
            _platformManager.MainDispatcher.Invoke(() => Player = new UsDualChannelPlayerViewModel(e, isLive: true)
            {
                IsLive = true,
            });
        }


        /// <summary>
        /// 释放资源变量
        /// </summary>
        protected override void DoDispose()
        {
            // Closes the live session first, then detaches the handler.
            _ultrasonicMachineLive.CloseLive();
            _ultrasonicMachineLive.CurrentUsLivingChanged -= OnCurrentUsLivingChanged;
            base.DoDispose();
        }
        #endregion
    }
}
