/*
 * Keeps a bindable list of player view models in step with the live ultrasound streams of a PC
 * machine session. Each LiveUsCollectionChanged event first removes view models for removed
 * streams, matching by terminal id. It then adds a live dual-channel view model for each new
 * terminal and renumbers every entry's position. List changes run on the main dispatcher, and
 * disposing closes the live session and detaches the handler.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class UsLiveAreaViewModel : ViewModel
    {
        private readonly PcUltrasonicMachineLive _ultrasonicMachineLive;
        private readonly IPlatformManager _platformManager;

        public ObservableCollection<UsLivePlayerViewModelBase> LivePlayers { get; }

        public UsLiveAreaViewModel(PcUltrasonicMachineLive ultrasonicMachineLive)
        {
            _ultrasonicMachineLive = ultrasonicMachineLive;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            LivePlayers = new ObservableCollection<UsLivePlayerViewModelBase>();
            _ultrasonicMachineLive.LiveUsCollectionChanged += OnUltrasonicMachineLive_LiveUsCollectionChanged;
        }

        private void OnLivePlayersCollectionChanged()
        {
            var count = LivePlayers.Count;
            foreach (var liveVm in LivePlayers)
            {
                // Position text is the one-based index and the total; with three players the
                // entries read "1:3", "2:3" and "3:3".
                liveVm.PositionOnCollection = $"{(LivePlayers.IndexOf(liveVm) + 1).ToString()}:{count}";
            }
        }

        private void OnUltrasonicMachineLive_LiveUsCollectionChanged(object sender, CollectionChangedArgs<IUsLivePlayer> e)
        {
            if (e.RemovedItems != null)
            {
                foreach (var item in e.RemovedItems)
                {
                    // Removed streams are found by terminal id, and unknown ids are ignored.
                    // Clearing IsLive ends the view model's live state before it leaves the list.
                    var itemVm = LivePlayers.FirstOrDefault(x => x.Terminal.Id == item.Terminal.Id);
                    if (itemVm != null)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            itemVm.IsLive = false;
                            LivePlayers.Remove(itemVm);
                        });
                    }
                }
            }
            if (e.AddedItems != null)
            {
                foreach (var item in e.AddedItems)
                {
                    var itemVm = LivePlayers.FirstOrDefault(x => x.Terminal.Id == item.Terminal.Id);
                    // A terminal that already has a view model is not added again, so repeated
                    // adds keep one entry per terminal id.
                    if (itemVm == null)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            UsLivePlayerViewModelBase usLivePlayerViewModel = new UsDualChannelPlayerViewModel(item, null, true)
                            {
                                IsLive = true
                            };
                            LivePlayers.Add(usLivePlayerViewModel);
                        });
                    }
                }
            }
            // Runs after both removals and additions, so positions use the final count.
            OnLivePlayersCollectionChanged();
        }

        protected override void DoDispose()
        {
            _ultrasonicMachineLive.CloseLive();
            _ultrasonicMachineLive.LiveUsCollectionChanged -= OnUltrasonicMachineLive_LiveUsCollectionChanged; ;
            base.DoDispose();
        }
    }
}
