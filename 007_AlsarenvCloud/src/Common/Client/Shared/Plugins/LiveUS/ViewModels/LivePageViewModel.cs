/*
 * Runs a single-terminal live ultrasound page. The constructor builds the terminal list from
 * LiveUsManager.Terminals. Choosing a terminal through SelectedTerminal updates the title and asks
 * the shared MobileUltrasonicMachineLive to start that terminal's live feed on a worker task. The
 * same live object is handed to a MobileUsLiveAreaViewModel, which shows the player that object
 * reports as current, so this page sends requests while the area view model renders them.
 * ShareVideo reads the current player from the same object. Closing the page disposes it on a
 * worker task, and disposal disposes LiveArea, which closes the live session.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public partial class LivePageViewModel : TerminalsBaseViewModel, ITerminalVideoPageViewModel
    {
        /// <summary>
        /// The shared live object from LiveUsManager, cast to the mobile type. The constructor
        /// passes this same instance to LiveArea, so LiveArea listens to the object this page sends
        /// its requests to.
        /// </summary>
        private readonly MobileUltrasonicMachineLive _ultrasonicMachineLive;

        private TerminalViewModel _selectedTerminal = null;

        public TerminalViewModel SelectedTerminal
        {
            get
            {
                return _selectedTerminal;
            }
            set
            {
                // Assigning the same terminal again does nothing, so no repeated live request is
                // sent. A new terminal sets Description from its display name, raises the change,
                // then requests its feed.
                if (_selectedTerminal != value)
                {
                    _selectedTerminal = value;
                    Description = _selectedTerminal.TerminalDisplayName;
                    OnPropertyChanged(nameof(SelectedTerminal));
                    // RequestTerminalLive is async void, so the setter returns before the request
                    // completes.
                    RequestTerminalLive();
                }
            }
        }

        /// <summary>
        /// 请求终端直播
        /// </summary>
        private async void RequestTerminalLive()
        {
            try
            {
                // RequestLive runs on a thread-pool task, so the caller is not held up while it
                // works. Any exception from it is logged here and not rethrown.
                await Task.Run(() =>
                {
                    // The field is read when the task runs, so if SelectedTerminal changed in the
                    // meantime, the newer terminal is the one requested.
                    if (_selectedTerminal != null)
                    {
                        _ultrasonicMachineLive.RequestLive(_selectedTerminal.CurrentTerminalInfo, Protocol.Infrastructures.FeatureSource.Live);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("RequestTerminalLive ex:{0}", ex));
            }
        }


        /// <summary>
        /// 切换摄像头及设备命令
        /// </summary>
        public ICommand SwitchTerminalAndCameraCommand { get; }


        /// <summary>
        /// 分享视频命令
        /// </summary>
        public ICommand ShareVideoCommand { get; }

        /// <summary>
        /// 超声区域
        /// </summary>
        public MobileUsLiveAreaViewModel LiveArea { get; set; }

        /// <summary>
        /// 终端直播及切换终端页面构造函数
        /// </summary>
        /// <param name="terminalId">终端id</param>
        /// <param name="description">标题</param>
        /// <param name="terminalInfo">终端信息</param>
        public LivePageViewModel(string terminalId, string description, TerminalInfo terminalInfo)
        {
            Description = description;
            _ultrasonicMachineLive = (MobileUltrasonicMachineLive)LiveUsManager.UltrasonicMachineLive;
            LiveArea = new MobileUsLiveAreaViewModel(_ultrasonicMachineLive);

            SwitchTerminalAndCameraCommand = new RelayCommand(SwitchTerminalAndCameraLive);
            ShareVideoCommand = new RelayCommand(ShareVideo);

            // With no terminals the list stays empty and SelectedTerminal is never assigned, so no
            // live request is made.
            if (LiveUsManager.Terminals != null && LiveUsManager.Terminals.Any())
            {
                // Online terminals come first, and within each group the newest CreateTime comes
                // first. For example, A (online, newer), B (offline, newest) and C (online,
                // oldest) sort as A, C, B.
                var viewModels = LiveUsManager.Terminals.OrderByDescending(m => m.IsOnline).ThenByDescending(m => m.CreateTime).Select(m => new TerminalViewModel(m)).ToList();

                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();

                // On Android and iOS the terminal matching terminalId is placed at the top, and
                // the others follow in sorted order. Other platforms keep the plain sorted order.
                if (platformManager.OSType == OSType.Android || platformManager.OSType == OSType.IOS)
                {
                    var viewModel = viewModels.FirstOrDefault(t => t.CurrentTerminalInfo.Id == terminalId);
                    if (viewModel != null)
                    {
                        Terminals.Add(viewModel);
                    }
                    foreach (var terminal in viewModels)
                    {
                        // Skips the terminal already placed at the top so it is not listed twice.
                        // When nothing matched terminalId, every view model is added.
                        if (viewModel == null || viewModel.Id != terminal.Id)
                        {
                            Terminals.Add(terminal);
                        }
                    }
                }
                else
                {
                    foreach (var terminal in viewModels)
                    {
                        Terminals.Add(terminal);
                    }
                }

                // Assigning through the property, not the field, triggers the first live request
                // for the terminal matching terminalId.
                SelectedTerminal = Terminals.FirstOrDefault(t => t.CurrentTerminalInfo.Id == terminalId);
            }
        }

        /// <summary>
        /// 客服分享视频命令
        /// </summary>
        private async void ShareVideo()
        {
            try
            {
                // Uses the player the live object is currently playing, not SelectedTerminal. When
                // nothing is playing, no page opens.
                var playingPlayer = ((MobileUltrasonicMachineLive)LiveUsManager.UltrasonicMachineLive).CurrentUsLivePlayer;
                if (playingPlayer != null)
                {
                    // Shares only that one terminal id, and passes needDisposeLastPage: false to
                    // ShowPageAsync.
                    await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<IShareTerminalsPageViewModel>(new ShareTerminalsPageViewModel(new[] { playingPlayer.Terminal.Id }), needDisposeLastPage: false);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("LivePage ShareVideo ex:{0}", ex));
            }
        }


        /// <summary>
        /// 切换摄像头及终端的点击事件
        /// </summary>
        /// <param name="args">命令参数</param>
        private void SwitchTerminalAndCameraLive(object args)
        {

        }


        /// <summary>
        /// 关闭时执行的操作
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                // Base close handling runs first. Disposal then runs on a worker task, and callers
                // do not wait for it because the method is async void.
                base.OnClosedRequest();
                await Task.Run(() =>
                {
                    Dispose();
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("LivePageViewModel OnClosedRequest ex:{0}", ex));
            }
        }

        /// <summary>
        /// 释放资源变量
        /// </summary>
        protected override void DoDispose()
        {
            try
            {
                // IsBusy stays true for the whole disposal and is reset in finally, even when
                // LiveArea.Dispose throws.
                IsBusy = true;

                // Disposing LiveArea closes the live session and detaches its event handler before
                // the base cleanup runs.
                LiveArea.Dispose();

                base.DoDispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("LivePageViewModel ex:{0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
