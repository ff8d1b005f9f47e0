/*
 * Runs the multi-terminal live ultrasound page, where several feeds play inside a
 * UsLiveAreaViewModel built over the PC live object. In the cart-system configuration, the
 * constructor lists only the terminal named by IVBoxControlManager. Otherwise it lists every
 * terminal, sorted by live availability and then by age. It then subscribes to live-collection
 * changes and, in the cart-system configuration, to chat-video changes. A removed feed clears its
 * terminal's selection while IsLiveMinLimit holds, and an added RemoteVideo closes the page.
 * Closing disposes the page on a worker task, detaching both handlers, disposing LiveArea and
 * clearing TerminalViewModel.MultiLivePageViewModel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Plugins.CartSystem;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public partial class MultiLivePageViewModel: TerminalsBaseViewModel, ITerminalVideoPageViewModel
    {
        /// <summary>
        /// 是否已展开播放列表
        /// </summary>
        private bool _isExpander;

        #region ICommand

        /// <summary>
        /// 展开直播列表
        /// </summary>
        public ICommand ExpandLiveListCommand { get; }

        /// <summary>
        /// 折叠直播列表
        /// </summary>
        public ICommand CollapseLiveListCommand { get; }

        #endregion

        #region Property

        /// <summary>
        /// 是否已展开播放列表
        /// </summary>
        public bool IsExpander
        {
            get => _isExpander;
            set
            {
                // Raises the change on every assignment, even when the value is the same.
                _isExpander = value;
                this.OnPropertyChanged(() => IsExpander);
            }
        }

        /// <summary>
        /// 是否显示直播列表展开
        /// </summary>
        public bool IsExpanderVisible { get; }

        /// <summary>
        /// 分享视频命令
        /// </summary>
        public ICommand ShareVideoCommand { get; }

        /// <summary>
        /// 超声播放视图
        /// </summary>
        public UsLiveAreaViewModel LiveArea { get; }
        #endregion

        #region Constructor

        public MultiLivePageViewModel()
        {
            // Casts the shared live object to the PC type. The same instance goes to LiveArea, so
            // both this page and LiveArea react to its LiveUsCollectionChanged.
            var ultrasonicMachineLive = (PcUltrasonicMachineLive) LiveUsManager.UltrasonicMachineLive;
            LiveArea = new UsLiveAreaViewModel(ultrasonicMachineLive);
            ShareVideoCommand = new RelayCommand(ShareVideo);
            // With no terminals, neither handler is attached. DoDispose still detaches them, and
            // removing a handler that was never added has no effect.
            if (LiveUsManager.Terminals != null && LiveUsManager.Terminals.Any())
            {
                if (ClientConfigurationManager.IsCartSystemVersion)
                {
                    var vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                    if (!string.IsNullOrEmpty(vBoxControlManager.TerminalName))
                    {
                        // The name match ignores case. When the configured name is empty or
                        // matches nothing, the list stays empty.
                        var model = LiveUsManager.Terminals.FirstOrDefault(t => vBoxControlManager.TerminalName.Equals(t.Name, StringComparison.OrdinalIgnoreCase));
                        if (model != null)
                        {
                            Terminals.Add(new TerminalViewModel(model));
                        }
                    }
                }
                else
                {
                    // Terminals that are online and have terminal or camera live enabled come
                    // first, then newest CreateTime. For example, an online terminal with only
                    // camera live enabled sorts above an offline terminal, even a newer one.
                    var viewModels = LiveUsManager.Terminals.OrderByDescending(m => m.IsOnline && (m.TerminalLiveEnabled || m.CameraLiveEnabled)).ThenByDescending(m => m.CreateTime).Select(m => new TerminalViewModel(m)).ToList();
                    foreach (var terminal in viewModels)
                    {
                        Terminals.Add(terminal);
                    }
                }
                
                ultrasonicMachineLive.LiveUsCollectionChanged += PcUltrasonicMachineLive_LiveUsCollectionChanged;
                if (ClientConfigurationManager.IsCartSystemVersion)
                {
                    var rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
                    // Only the cart-system configuration listens for chat videos, and DoDispose
                    // detaches under the same condition.
                    rtcChatLiveManager.ChatVideoCollectionChanged += OnChatVideoCollectionChanged;
                }
            }

            // 是否已展开播放列表
            if (!ClientConfigurationManager.IsCartSystemVersion)
            {
                // Outside the cart-system configuration the list starts expanded, and the two
                // commands set IsExpander. In the cart-system configuration both commands stay
                // null.
                IsExpanderVisible = true;
                IsExpander = true;
                ExpandLiveListCommand = new RelayCommand(() => IsExpander = true);
                CollapseLiveListCommand = new RelayCommand(() => IsExpander = false);
            }
            else
            {
                // 车载版默认折叠
                IsExpanderVisible = false;
                IsExpander = false;
            }
        }
        #endregion

        #region function

        /// <summary>
        /// 客服插入视频发生变化
        /// </summary>
        private void OnChatVideoCollectionChanged(object sender, CollectionChangedArgs<ChatVideo> e)
        {
            // Only an added item whose exact runtime type is RemoteVideo counts. Subclasses of
            // RemoteVideo and removed items are ignored, and a null AddedItems yields no match.
            var video = e.AddedItems?.ToArray().FirstOrDefault(t => t.GetType() == typeof(RemoteVideo));
            if (video != null)
            {
                // The arrival of such a video closes this page, which also runs disposal.
                OnClosedRequest();
            }
        }

        /// <summary>
        /// 直播人数发生变化
        /// </summary>
        private void PcUltrasonicMachineLive_LiveUsCollectionChanged(object sender, CollectionChangedArgs<IUsLivePlayer> e)
        {
            var ultrasonicMachineLive = (PcUltrasonicMachineLive) LiveUsManager.UltrasonicMachineLive;
            // Selections are cleared only while IsLiveMinLimit is true and the event removed
            // something.
            if (ultrasonicMachineLive.IsLiveMinLimit && e.RemovedItems != null)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    foreach (var item in e.RemovedItems)
                    {
                        // Matches each removed player's terminal by id. A player without a
                        // terminal, or a terminal missing from the list, is skipped through the
                        // null-conditional calls.
                        var viewModel = Terminals.FirstOrDefault(v => v.Id == item.Terminal?.Id);
                        viewModel?.OnlyRefreshSelected(false);
                    }
                });
            }
        }

        /// <summary>
        /// 客服分享视频命令
        /// </summary>
        private async void ShareVideo()
        {
            try
            {
                // Shares every terminal currently in LiveUses, not just the selected ones. With no
                // live feeds, no page opens.
                var ids = ((PcUltrasonicMachineLive)LiveUsManager.UltrasonicMachineLive).LiveUses.Select(x => x.Terminal.Id).ToArray();
                if (ids.Length != 0)
                {
                    // Passes showHasBeenShowPageViewModel: false and names
                    // ITerminalVideoPageViewModel as the page type to hide.
                    await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<IShareTerminalsPageViewModel>(new ShareTerminalsPageViewModel(ids), showHasBeenShowPageViewModel:false, hidePageViewModelType: typeof(ITerminalVideoPageViewModel));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("LivePage ShareVideo ex:{0}", ex));
            }
        }
        /// <summary>
        /// 关闭时执行的操作
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                base.OnClosedRequest();
                await Task.Run(() =>
                {
                    // The static reference is cleared on the same worker task, after Dispose
                    // returns.
                    Dispose();
                    TerminalViewModel.MultiLivePageViewModel = null;
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LivePageViewModel OnClosedRequest ex:{ex}");
            }
        }


        /// <summary>
        /// 释放资源变量
        /// </summary>
        protected override void DoDispose()
        {
            try
            {
                IsBusy = true;
                ((PcUltrasonicMachineLive) LiveUsManager.UltrasonicMachineLive).LiveUsCollectionChanged -=
                    PcUltrasonicMachineLive_LiveUsCollectionChanged;
                // Mirrors the constructor's condition, so the chat-video handler is detached only
                // where it was attached.
                if (ClientConfigurationManager.IsCartSystemVersion)
                {
                    AppManager.Instance.GetManager<IRtcChatLiveManager>().ChatVideoCollectionChanged -= OnChatVideoCollectionChanged;
                }
                LiveArea.Dispose();

                base.DoDispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LivePageViewModel ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void OnTerminalsChanged(object sender, int pageIndex)
        {
            // Captures the selected ids before the base refresh. After the refresh, each terminal
            // still listed with a captured id is selected again on the main dispatcher, and ids no
            // longer listed are dropped.
            var ids = Terminals.Where(x => x.IsSelected).Select(x => x.Id).ToList();

            base.OnTerminalsChanged(sender, pageIndex);
            
            foreach (var id in ids)
            {
                var terminal = Terminals.FirstOrDefault(x => x.Id == id);
                if (terminal != null)
                {
                    PlatformManager.MainDispatcher.Invoke(() => terminal.IsSelected = true);
                }
            }
        }

        #endregion
    }
}
