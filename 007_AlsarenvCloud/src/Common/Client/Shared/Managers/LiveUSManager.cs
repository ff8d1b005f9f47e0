/*
 * Keeps a filtered, sorted list of live-capable terminals mirrored from the account manager,
 * rebuilding it on each change, add or remove notification and re-raising its own events. It picks
 * a PC or mobile `UltrasonicMachineLive` by login source and disposes it along with its
 * subscriptions. It also wraps terminal refresh, cover image download, live sharing, paging of the
 * list, and live-info lookup with user hints. `LiveChannelDatas` bundles a terminal id, its URL
 * notifications and its online status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Extensions;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Control;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.SignalR.Client.Live;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    internal class LiveUSManager : ClientManager, ILiveUSManager
    {
        private string _playingTerminalId;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly IMessageManager _messageManager;

        /// <summary>
        /// Always replaced with a new list, never mutated, so anyone holding an earlier `Terminals`
        /// reference keeps a stale snapshot.
        /// </summary>
        private List<TerminalInfo> _terminals = new List<TerminalInfo>();

        public IReadOnlyList<TerminalInfo> Terminals => _terminals;

        public IUltrasonicMachineLive UltrasonicMachineLive { get; }

        public bool IsRefreshingTerminals { get; private set; }

        public event EventHandler<int> TerminalsChanged;
        public event EventHandler<TerminalInfo> TerminalsAdd;
        public event EventHandler<TerminalInfo> TerminalsRemove;

        public LiveUSManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Only the PC variant receives this manager as well as the client manager.
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                UltrasonicMachineLive = new PcUltrasonicMachineLive(_vCloudClientManager, this);
            }
            else
            {
                UltrasonicMachineLive = new MobileUltrasonicMachineLive(_vCloudClientManager);
            }

            // These subscriptions live until `OnDisposeManagedResource` removes them.
            _accountManager.SearchLiveTerminalsChanged += OnTerminalsChanged;
            _accountManager.SearchLiveTerminalsAdd += OnTerminalsAdd;
            _accountManager.SearchLiveTerminalsRemove += OnTerminalsRemove;
        }

        private void OnTerminalsChanged(object sender, bool needNotify)
        {
            //根据排序逻辑将ListSoure排序，以保证Terminal的实时判断和展示正确
            IEnumerable<TerminalInfo> liveTerminals = _accountManager.LiveTerminals;
            // Drops terminals without `SupportLive`, then sorts online terminals first; among
            // them, terminal-live enabled first, then camera-live enabled, then newest
            // `CreateTime`. For example, an online terminal with no live flags still precedes an
            // offline one with both flags.
            _terminals = liveTerminals.Where(t => t.SupportLive).OrderByDescending(t => t.IsOnline)
                .ThenByDescending(t => t.TerminalLiveEnabled)
                .ThenByDescending(t => t.CameraLiveEnabled)
                .ThenByDescending(t => t.CreateTime)
                .ToList();

            // `ShowMoreTerminals` raises this same event with a page index, so 1 here corresponds
            // to reloading from the first page.
            if (needNotify)
                TerminalsChanged?.Invoke(this, 1);
        }

        private void OnTerminalsAdd(object sender, TerminalInfo terminalInfo)
        {
            IEnumerable<TerminalInfo> liveTerminals = _accountManager.LiveTerminals;
            // The list is rebuilt before `TerminalsAdd` fires, so handlers see the new ordering.
            // The event fires even if the added terminal was filtered out for lacking
            // `SupportLive`.
            _terminals = liveTerminals.Where(t => t.SupportLive).OrderByDescending(t => t.IsOnline)
                .ThenByDescending(t => t.TerminalLiveEnabled)
                .ThenByDescending(t => t.CameraLiveEnabled)
                .ThenByDescending(t => t.CreateTime)
                .ToList();
            TerminalsAdd?.Invoke(this, terminalInfo);
        }

        private void OnTerminalsRemove(object sender, TerminalInfo terminalInfo)
        {
            IEnumerable<TerminalInfo> liveTerminals = _accountManager.LiveTerminals;
            _terminals = liveTerminals.Where(t => t.SupportLive).OrderByDescending(t => t.IsOnline)
                .ThenByDescending(t => t.TerminalLiveEnabled)
                .ThenByDescending(t => t.CameraLiveEnabled)
                .ThenByDescending(t => t.CreateTime)
                .ToList();
            TerminalsRemove?.Invoke(this, terminalInfo);
        }


        public async Task<byte[]> GetCoverImage(string fileToken, bool isThumb)
        {
            return await _accountManager.GetCoverImageAsync(fileToken, isThumb);
        }

        /// <summary>
        /// `IsRefreshingTerminals` stays true for the whole request and is reset in `finally`, even
        /// on failure. Any exception is logged and reported as false.
        /// </summary>
        public async Task<bool> RefreshTerminalsAsync(string searchWord, bool changed = false)
        {
            try
            {
                IsRefreshingTerminals = true;
                return await _accountManager.RefreshTerminalsAsync(searchWord, changed);
            }
            catch (Exception e)
            {
                Logger.WriteLineInfo($"RefreshTerminalsAsync request ex:{e}");
                return false;
            }
            finally
            {
                IsRefreshingTerminals = false;
            }
        }

        public void ShareTerminalVideo(ISharedTarget sharedTarget, string text, string terminalId)
        {
            // Looks only in the filtered list, so an id absent from it shares nothing and gives no
            // feedback.
            var terminalInfo = _terminals.FirstOrDefault(x => x.Id == terminalId);
            if (terminalInfo != null)
                _messageManager.ShareMessage(new ShareContext(
                    sharedTarget,
                    new ShareLiveMessageParameter(text, terminalId, terminalInfo.TerminalDisplayName)
                ));
        }

        /// <summary>
        /// The requested page is shown only if loaded items extend past the previous pages. With
        /// pageSize 10 and pageIndex 3, 25 items is more than 20, so the event fires and 3 is
        /// returned; 20 items returns 2 without firing.
        /// </summary>
        public int ShowMoreTerminals(int pageIndex, int pageSize)
        {
            var result = pageIndex;

            // 判断当前加载的数据是否已经全部展示
            if (_terminals.Count > (pageIndex - 1) * pageSize)
            {
                TerminalsChanged?.Invoke(this, result);
            }
            else
            {
                result = pageIndex - 1;
            }

            return result;
        }

        protected override void OnDisposeManagedResource()
        {
            _accountManager.SearchLiveTerminalsChanged -= OnTerminalsChanged;
            _accountManager.SearchLiveTerminalsAdd -= OnTerminalsAdd;
            _accountManager.SearchLiveTerminalsRemove -= OnTerminalsRemove;
            // The manager owns the live instance it created in its constructor and disposes it
            // here.
            UltrasonicMachineLive.Dispose();
        }

        /// <summary>
        /// Returns null for an empty id, for a missing live info (after a hint), or for an offline
        /// terminal (after an offline hint). Other exceptions propagate to the caller.
        /// </summary>
        public TerminalInfo GetTerminalLiveInfo(string terminalId)
        {
            if (!string.IsNullOrEmpty(terminalId))
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                try
                {
                    var liveInfo = _vCloudClientManager.Live.GetTerminalLiveInfo(terminalId);
                    if (liveInfo == null) uiManager.ShowHintMessage("CanNotGetTheTerminalInfo");

                    return liveInfo;
                }
                catch (TerminalNotOnlineException)
                {
                    uiManager.ShowHintMessage("TerminalOffLine");
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The status-only constructor leaves `TerminalId` and `UrlNotifications` null. The full
    /// constructor turns a null list into an empty one and defaults the status to Online.
    /// </summary>
    public class LiveChannelDatas
    {
        public string TerminalId { get; }

        public List<UrlNotification> UrlNotifications { get; }

        public TerminalOnlineStatus TerminalStatus { get; }

        public LiveChannelDatas(TerminalOnlineStatus terminalStatus)
        {
            TerminalStatus = terminalStatus;
        }

        public LiveChannelDatas(string terminalId, List<UrlNotification> urlNotifications,
            TerminalOnlineStatus terminalStatus = TerminalOnlineStatus.Online)
        {
            TerminalId = terminalId;
            UrlNotifications = urlNotifications ?? new List<UrlNotification>();
            TerminalStatus = terminalStatus;
        }
    }
}
