/*
 * Page view model that lists ultrasound terminals next to a live area, with a terminal list that
 * can expand and collapse and a command that shares the streams currently playing. The constructor
 * orders the terminals and subscribes to changes in the live player set only when terminals exist.
 * A removal then clears the matching terminal selections on the UI thread. Closing the page
 * disposes it on a background task and clears the static back reference
 * TerminalViewModel.MultiLivePageViewModel. Paging keeps each terminal that was selected before
 * the page changed.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Vid2;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class MultiLivePageViewModel : TerminalsBaseViewModel, ITerminalVideoPageViewModel
    {
        private readonly IChatLiveManager _chatLiveManager;
        private bool _isExpander;
        private bool _isRecording;

        public ICommand ExpandLiveListCommand { get; }
        public ICommand CollapseLiveListCommand { get; }
        public bool IsExpander
        {
            get { return _isExpander; }
            set
            {
                _isExpander = value;
                OnPropertyChanged(() => IsExpander);
            }
        }

        public bool IsRecording
        {
            get { return _isRecording; }
            set
            {
                if (_isRecording != value)
                {
                    _isRecording = value;
                    OnPropertyChanged(() => IsRecording);
                }
            }
        }

        public bool IsExpanderVisible { get; }

        public ICommand ShareVideoCommand { get; }

        public UsLiveAreaViewModel LiveArea { get; }

        public MultiLivePageViewModel()
        {
            // LiveUsManager.UltrasonicMachineLive is cast to PcUltrasonicMachineLive here and in
            // every handler, so it must be that type.
            var ultrasonicMachineLive = (PcUltrasonicMachineLive) LiveUsManager.UltrasonicMachineLive;
            LiveArea = new UsLiveAreaViewModel(ultrasonicMachineLive);
            ShareVideoCommand = new RelayCommand(ShareVideo);

            // With no terminals, the live collection event is never subscribed; unsubscribing in
            // DoDispose still works because removing a handler that was never added has no effect.
            if (LiveUsManager.Terminals != null && LiveUsManager.Terminals.Any())
            {
                // Online terminals with terminal or camera live enabled come first (true sorts
                // before false in descending order), then newest CreateTime. For example, an
                // online live terminal is listed before an offline terminal created later.
                foreach (var terminal in LiveUsManager.Terminals
                    .OrderByDescending(m => m.IsOnline && (m.TerminalLiveEnabled || m.CameraLiveEnabled))
                    .ThenByDescending(m => m.CreateTime).Select(m => new TerminalViewModel(m)).ToList())
                {
                    Terminals.Add(terminal);
                }

                ultrasonicMachineLive.LiveUsCollectionChanged += PcUltrasonicMachineLive_LiveUsCollectionChanged;
            }

            IsExpanderVisible = true;
            IsExpander = true;
            ExpandLiveListCommand = new RelayCommand(() => { IsExpander = true; });
            CollapseLiveListCommand = new RelayCommand(() => { IsExpander = false; });
        }

        private void OnRecipientChatAccepted(object sender, CurrentChatInfo e)
        {
            OnClosedRequest();
        }

        private void PcUltrasonicMachineLive_LiveUsCollectionChanged(object sender,
            CollectionChangedArgs<IUsLivePlayer> e)
        {
            // Acts only when IsLiveMinLimit is true and the event carries removed players.
            var isMaxLimit = ((PcUltrasonicMachineLive) LiveUsManager.UltrasonicMachineLive).IsLiveMinLimit;
            if (isMaxLimit && e.RemovedItems != null)
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    // Runs on the main dispatcher because Terminals and selection state are bound
                    // to the UI.
                    foreach (var item in e.RemovedItems)
                    {
                        var terminal = Terminals.FirstOrDefault(v => v.Id == item.Terminal?.Id);
                        terminal?.OnlyRefreshSelected(false);
                    }
                });
        }

        private async void ShareVideo()
        {
            try
            {
                // Collects the terminal Id of each player in LiveUses; an empty set opens no share
                // page.
                var terminals = ((PcUltrasonicMachineLive) LiveUsManager.UltrasonicMachineLive).LiveUses
                    .Select(x => x.Terminal.Id).ToArray();
                // ShareVideo is async void, so the catch below is the only place its exceptions
                // are handled; they are logged, not rethrown.
                if (terminals.Length != 0)
                    await AppManager.Instance.GetManager<IUIManager>()
                        .ShowPageAsync<IShareTerminalsPageViewModel>(new ShareTerminalsPageViewModel(terminals), false,
                            false, typeof(ITerminalVideoPageViewModel));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LivePage ShareVideo ex:{ex}");
            }
        }

        protected override async void OnClosedRequest()
        {
            try
            {
                base.OnClosedRequest();
                // Dispose runs on a pool thread after the base close, and the static page
                // reference is cleared after disposal finishes.
                await Task.Run(() =>
                {
                    Dispose();
                    TerminalViewModel.MultiLivePageViewModel = null;
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LivePageViewModel OnClosedRequest ex:{ex}");
            }
        }

        protected override void DoDispose()
        {
            try
            {
                // IsBusy stays true during teardown and is reset in finally even when disposal
                // throws; the exception is logged.
                IsBusy = true;
                ((PcUltrasonicMachineLive) LiveUsManager.UltrasonicMachineLive).LiveUsCollectionChanged -=
                    PcUltrasonicMachineLive_LiveUsCollectionChanged;

                LiveArea.Dispose();
                if (_chatLiveManager != null) _chatLiveManager.Recipient.ChatAccepted -= OnRecipientChatAccepted;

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

        //同类终端中，原来单选的切换页面选中，仍然选中状态
        protected override void OnTerminalsChanged(object sender, int pageIndex)
        {
            // Ids are captured before the base call because the base repopulates Terminals and the
            // old selection flags are lost.
            var selectedIds = Terminals.Where(x => x.IsSelected).Select(x => x.Id).ToList();
            base.OnTerminalsChanged(sender, pageIndex);
            foreach (var id in selectedIds)
            {
                var terminal = Terminals.FirstOrDefault(x => x.Id == id);
                // Looked up by Id, so a terminal that is no longer listed is skipped; setting the
                // flag is marshalled to the UI thread.
                if (terminal != null)
                    PlatformManager.MainDispatcher.Invoke(() => { terminal.IsSelected = true; });
            }
        }
    }
}
