/*
 * Runs the single shared prompt shown while local image acquisition mode starts. The flow follows
 * the video manager's events. Init puts the prompt in a hidden, busy state. A mode-state event
 * then reveals it, and either closes it, offers Confirm, or offers Retry. IsStarting records
 * whether the prompt followed an earlier failure (set by PromptFailed). In that case a later
 * success closes the prompt at once, and Retry starts an RTMP push instead of restarting the
 * watcher. Every close raises OnIsEnableSuccess with the latest success flag.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 图像模式启动
    /// </summary>
    public class LocalAcquisitionModePromptViewModel : BasePageViewModel,ILocalAcquisitionModePromptViewModel
    {

        /// <summary>
        /// 实时视频管理
        /// </summary>
        private readonly IRealTimeVideoManager _realTimeVideoManager;

        public ButtonCommand ConfirmCommand { get; }

        public ButtonCommand RetryCommand { get; }

        private bool _isVisibility;

        /// <summary>
        /// Whether the prompt's content is shown (off while it waits for the video mode).
        /// </summary>
        public bool IsVisibility
        {
            get { return _isVisibility; }
            set
            {
                if (_isVisibility != value)
                {
                    _isVisibility = value;
                    OnPropertyChanged(() => IsVisibility);
                }
            }
        }

        /// <summary>
        /// The latest known outcome. OnClosedRequest reports it to subscribers on every close path.
        /// </summary>
        private bool IsEnableSuccess { get; set; }

        public event EventHandler<bool> OnIsEnableSuccess;

        public event EventHandler<bool> OnIsCloseRealTimeVideoViewModel;

        /// <summary>
        /// 图像模式提示
        /// </summary>
        private string _miningModePrompt;

        public string MiningModePrompt
        {
            get { return _miningModePrompt; }
            set
            {
                if (_miningModePrompt != value)
                {
                    _miningModePrompt = value;
                    OnPropertyChanged(() => MiningModePrompt);
                }
            }
        }

        //单例模式
        static LocalAcquisitionModePromptViewModel m_localAcquisitionModePromptViewModel;

        //是否是从提示框按钮点进来的
        bool IsStarting;
        /// <summary>
        /// Creates the instance on first call and returns the same object afterwards. Its manager
        /// event subscriptions are made once and never removed.
        /// </summary>
        public static LocalAcquisitionModePromptViewModel Instance()
        {
            if (m_localAcquisitionModePromptViewModel == null)
            {
                m_localAcquisitionModePromptViewModel = new LocalAcquisitionModePromptViewModel();
            }
            return m_localAcquisitionModePromptViewModel;
        }

        private LocalAcquisitionModePromptViewModel()
        {
            // Both buttons start hidden. Only a mode-state event, PromptFailed or Retry makes one
            // of them visible.
            ConfirmCommand = new ButtonCommand(OnConfirm, "Confirm") { IsVisible = false };
            RetryCommand = new ButtonCommand(OnRetry, "Retry") { IsVisible = false };
            _realTimeVideoManager = AppManager.Instance.GetManager<IRealTimeVideoManager>();
            _realTimeVideoManager.LocalMiningModeStateReceived += OnLocalMiningModeStateReceived;
            _realTimeVideoManager.OnLocalMiningClose += OnLocalMiningClose;
        }

        /// <summary>
        /// Reports failure upward whenever the manager says local acquisition was closed, whatever
        /// the prompt is showing.
        /// </summary>
        private void OnLocalMiningClose()
        {
            //监听到关闭的时候去上流发关闭了
            OnIsEnableSuccess?.Invoke(this, false);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Resets the shared instance before each use, because state such as IsStarting
            // survives from the previous showing.
            IsVisibility = false;
            ConfirmCommand.IsVisible = false;
            RetryCommand.IsVisible = false;
            IsBusy = true;
            MiningModePrompt = TranslateHelper.Translate("StartingLocalMiningMode");
            IsStarting = false;
        }
        public async Task InitRtmpWatcher()
        {
            bool result = await _realTimeVideoManager.StartRtmpServer();
            if (result)
            {
                // Auto retry is turned on only when the RTMP server started. A failed start leaves
                // that setting unchanged.
                _realTimeVideoManager.SetAutoRetry(true);
            }
        }
        /// <summary>
        /// 开始失败
        /// </summary>
        public void PromptFailed()
        {
            IsBusy = false;
            MiningModePrompt = TranslateHelper.Translate("FailedToEnableLocalMapAcquisitionMode");
            ConfirmCommand.IsVisible = false;
            RetryCommand.IsVisible = true;
            // Marks that later retries and successes should follow the started-from-prompt path.
            IsStarting = true;
        }

        //再次尝试
        private void OnRetry(object obj)
        {
            //出现这个页面的原因是MSV或者EX在召回了流，这个时候要去确定是什么原因导致的
            //流程先把rtmp停掉再开启然后看结果
            var plateFormManger = AppManager.Instance.GetManager<IPlatformManager>();
            MiningModePrompt = TranslateHelper.Translate("StartingLocalMiningMode");
            RetryCommand.IsVisible = false;
            IsBusy = true;
            IsVisibility = false;
            // The restart runs off the UI thread. Only the close is dispatched back to the main
            // thread.
            Task.Run(async () =>
            {
                //如果是从提示框进来就去发图像模式
                if (IsStarting)
                {
                    bool result = await _realTimeVideoManager.StartRtmpPush();
                    //上流检测不到图像模式有效消息就不会返回，要手动关闭提示框去回到之前的页面
                    plateFormManger.MainDispatcher.Invoke(() =>
                    {
                        // Success is reported and the prompt closed once the push call returns,
                        // whatever bool it returns.
                        IsEnableSuccess = true;
                        OnClosedRequest();
                    });
                }
                else
                {
                    //在实时页面停止图像模式出现异常去回复
                    await InitRtmpWatcher();
                }

            });
        }

        //监听有没有发过来有效
        private void OnLocalMiningModeStateReceived(object sender, bool e)
        {
            // Content becomes visible only here, so the prompt stays blank while waiting for the
            // first state report.
            IsEnableSuccess = e;
            IsVisibility = true;
            if (e)
            {
                //成功有效则关闭框
                if (IsStarting)
                {
                    // Returns before the IsBusy reset at the end, so busy is left as it was when
                    // the prompt closes this way.
                    OnClosedRequest();
                    return;
                }
                else
                {
                    MiningModePrompt = TranslateHelper.Translate("LocalAcquisitionModeStartedSuccessfully");
                    ConfirmCommand.IsVisible = true;
                    RetryCommand.IsVisible = false;
                }
            }
            else
            {
                //如果页面刚一出来就由于默认开启可能出现一段时间未响应，出现提示框闪一下的情况，通过延迟过滤一次
                global::System.Threading.Thread.Sleep(2000);
                MiningModePrompt = TranslateHelper.Translate("FailedToEnableLocalMapAcquisitionMode");
                ConfirmCommand.IsVisible = false;
                RetryCommand.IsVisible = true;
            }
            IsBusy = false;
        }
        //确认就关闭页面
        private void OnConfirm(object obj)
        {
            OnClosedRequest();
        }

        protected override  void OnExecuteClose(object o)
        {
            // Closing by hand also tells the real-time video view model to close.
            OnIsCloseRealTimeVideoViewModel?.Invoke(this, true);
            if (IsStarting)
            {
                // After an earlier failure, a manual close is reported as success, so the caller
                // goes back to its previous page.
                IsEnableSuccess = true;
            }
            OnClosedRequest();

        }
        protected override void OnClosedRequest()
        {
            // Raised before the base close, so subscribers receive the outcome while the page is
            // still open.
            OnIsEnableSuccess?.Invoke(this, IsEnableSuccess);
            base.OnClosedRequest();
        }
    }
}
