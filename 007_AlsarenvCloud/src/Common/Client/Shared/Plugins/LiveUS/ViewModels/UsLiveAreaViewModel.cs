/*
 * Keeps an observable list of live players in step with the PC live object's
 * LiveUsCollectionChanged event. Removed feeds are marked not live and dropped from the list. An
 * added feed becomes a UsCartLivePlayerViewModel when it is a UsCartChannelPlayer, and a
 * UsDualChannelPlayerViewModel otherwise. Every list change runs through the main dispatcher.
 * After each event, each player's position label is recomputed. Disposal closes the live session
 * and detaches the handler.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Plugins.CartSystem;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class UsLiveAreaViewModel : ViewModel
    {
        private readonly PcUltrasonicMachineLive _ultrasonicMachineLive;
        private readonly IPlatformManager _platformManager;

        #region Property

        /// <summary>
        /// 播放集合
        /// </summary>
        public ObservableCollection<UsLivePlayerViewModelBase> LivePlayers { get; }

        /// <summary>
        /// Vbox播放实体
        /// </summary>
        public UsCartLivePlayerViewModel CartPlayerViewModel { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// 超声播放视图模型的构造函数
        /// </summary>
        /// <param name="ultrasonicMachineLive">直播超声实体</param>
        public UsLiveAreaViewModel(PcUltrasonicMachineLive ultrasonicMachineLive)
        {
            _ultrasonicMachineLive = ultrasonicMachineLive;

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            LivePlayers = new ObservableCollection<UsLivePlayerViewModelBase>();

            _ultrasonicMachineLive.LiveUsCollectionChanged += OnUltrasonicMachineLive_LiveUsCollectionChanged;
        }

        /// <summary>
        /// Player个数发生变化处理(CollectionChanged)
        /// </summary>
        private void OnLivePlayersCollectionChanged()
        {
            var totalCount = LivePlayers.Count;
            foreach (var livePlayer in LivePlayers)
            {
                // The label is the one-based index followed by the total count, so the second of
                // three players gets 2:3.
                livePlayer.PositionOnCollection = $"{(LivePlayers.IndexOf(livePlayer) + 1).ToString()}:{totalCount}";
            }
        }
        #endregion

        #region function

        /// <summary>
        /// 直播集合发生变化
        /// </summary>
        private void OnUltrasonicMachineLive_LiveUsCollectionChanged(object sender, CollectionChangedArgs<IUsLivePlayer> e)
        {
            // Removals run before additions, so a terminal that is both removed and added in one
            // event ends up with a fresh player view model.
            if (e.RemovedItems != null) // 减少
            {
                foreach (var item in e.RemovedItems)
                {
                    // Players are matched by terminal id.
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

            if (e.AddedItems != null) // 新增
            {
                foreach (var item in e.AddedItems)
                {
                    var itemVm = LivePlayers.FirstOrDefault(x => x.Terminal.Id == item.Terminal.Id);
                    // A terminal that already has a player is not added a second time.
                    if (itemVm == null)
                    {
                        var cartPlayer = item as UsCartChannelPlayer;
                        if (cartPlayer != null)
                        {
                            // CartPlayerViewModel keeps the latest cart player created here.
                            // Removing that player from the list does not reset this property.
                            CartPlayerViewModel = new UsCartLivePlayerViewModel(cartPlayer)
                            {
                                IsLive = true,
                            };
                            _platformManager.MainDispatcher.Invoke(() => LivePlayers.Add(CartPlayerViewModel));
                        }
                        else
                        {
                            _platformManager.MainDispatcher.Invoke(() => LivePlayers.Add(new UsDualChannelPlayerViewModel(item, isLive: true)
                            {
                                IsLive = true,
                            }));
                        }
                    }
                }
            }

            // Labels are recomputed after every event, whether or not the list changed.
            OnLivePlayersCollectionChanged();
        }

        /// <summary>
        /// 释放资源变量
        /// </summary>
        protected override void DoDispose()
        {
            // Closes the live session before detaching the handler, then runs the base cleanup.
            _ultrasonicMachineLive.CloseLive();

            _ultrasonicMachineLive.LiveUsCollectionChanged -= OnUltrasonicMachineLive_LiveUsCollectionChanged;
            base.DoDispose();
        }
        #endregion
    }
}
