/*
 * Manages several ultrasound live players at once on the PC client, split between _liveUses for
 * the Live source and _liveUsesOnOtherModuel for Training, Community, Service and fake players.
 * RequestLive(TerminalInfo) enforces the MaxLiveUsLimit system parameter, which _maxLiveNumber
 * follows through OnParamValueChanged. It then either builds a cart player locally or asks the
 * server through PlayTerminal and builds a single- or dual-channel player. Changes to _liveUses
 * raise LiveUsCollectionChanged through the NotificationList callback. QuitLive removes a player
 * from its list, hands it to the base closing executer, and closes the server stream once neither
 * list holds that terminal; CloseLive and Dispose loop over snapshots into QuitLive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.ConstValue;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities;
using Alsaren.vCloud.Common.Shared.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    /// <inheritdoc />
    /// <summary>
    /// Pc Version use Ultrasonic Machine Live Manager
    /// 支持多个设备直通，通过开关机控制打开与关闭
    /// </summary>
    public class PcUltrasonicMachineLive : UltrasonicMachineLive
    {
        /// <summary>
        /// Consulted only for IsRefreshingTerminals; while that is true, both RequestLive overloads
        /// and QuitLive return without doing anything.
        /// </summary>
        private readonly ILiveUSManager _liveUSManager;
        /// <summary>
        /// Only this list reports its changes, and players are added to it only for
        /// FeatureSource.Live.
        /// </summary>
        private readonly NotificationList<IUsLivePlayer> _liveUses;

        /// <summary>
        /// 最大支持pc端的直播数量
        /// </summary>
        private int _maxLiveNumber;

        /// <summary>
        /// 在其它模块打开的直播
        /// </summary>
        private readonly IList<IUsLivePlayer> _liveUsesOnOtherModuel = new List<IUsLivePlayer>();

        /// <summary>
        /// True only when the limit is exactly 1, the mode in which a new Live request replaces the
        /// current one instead of being refused.
        /// </summary>
        public bool IsLiveMinLimit
        {
            get { return _maxLiveNumber == 1; }
        }

        /// <summary>
        /// UsLiveLimit
        /// </summary>
        public IReadOnlyList<IUsLivePlayer> LiveUses
        {
            // Returns a copy made by ToList, so callers can keep and iterate it while QuitLive
            // removes players from the live list.
            get { return _liveUses.ToList(); }
        }

        /// <summary>
        /// UsLive状态改变事件
        /// </summary>
        public event EventHandler<CollectionChangedArgs<IUsLivePlayer>> LiveUsCollectionChanged;

        public PcUltrasonicMachineLive(IvCloudClientManager cloudClientManager, ILiveUSManager liveUSManager) : base(
            cloudClientManager)
        {
            _liveUSManager = liveUSManager;
            var systemMgr = AppManager.Instance.GetManager<ISystemManager>();
            var parameter = systemMgr.GetParameter<RangeIntParameter>("MaxLiveUsLimit");
            // If the parameter is missing, _maxLiveNumber stays 0 and no change handler is
            // attached. Every RequestLive(TerminalInfo) then fails the count check (0 >= 0) with
            // ExceedMaxLiveTerminalCount.
            if (parameter != null)
            {
                _maxLiveNumber = parameter.Value;
                // This subscription is removed again in Dispose.
                parameter.ValueChanged += OnParamValueChanged;
            }
            // The callback forwards every change to OnLiveUsCollectionChanged, which raises
            // LiveUsCollectionChanged.
            _liveUses = new NotificationList<IUsLivePlayer>(OnCollectionChangedCallback);
        }

        private void OnParamValueChanged(object sender, EventArgs e)
        {
            var systemMgr = AppManager.Instance.GetManager<ISystemManager>();
            var parameter = systemMgr.GetParameter<RangeIntParameter>("MaxLiveUsLimit");
            // The parameter is fetched again from the system manager rather than read from sender.
            _maxLiveNumber = parameter.Value;
        }

        /// <summary>
        /// Triggered when the collection changed custom.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CollectionChangedArgs{IUsLivePlayer}"/> instance containing the event data.</param>
        private void OnCollectionChangedCallback(object sender, CollectionChangedArgs<IUsLivePlayer> e)
        {
            OnLiveUsCollectionChanged(e);
        }

        /// <summary>
        /// 请求Live信号，只能在USLive模块使用，且数量取决于后台配置的MaxLiveUsLimit
        /// USCart模块：请使用ProcessStartCart
        /// 其它模块：请使用RequestLive(string terminalId, FeatureSource featureSource = FeatureSource.Training)
        /// </summary>
        /// <param name="terminalInfo"></param>
        /// <param name="featureSource"></param>
        /// <param name="messageId"></param>
        /// <param name="roomId"></param>
        /// <returns></returns>
        public override IUsLivePlayer RequestLive(TerminalInfo terminalInfo, FeatureSource featureSource = FeatureSource.Live, string messageId = "", string roomId ="")
        {
            // While terminals are refreshing the request is dropped with null and no hint.
            if (_liveUSManager.IsRefreshingTerminals) return null;

            // 强制关闭多余直播
            if (_maxLiveNumber == 1)
            {
                // 切换直播
                if (_liveUses.Count >= 1)
                {
                    // Ids are copied to a list first, so the loop does not walk _liveUses while
                    // QuitLive removes players from it. With a limit of 1, the list is empty after
                    // this, so the count check below passes.
                    var terminalIds = _liveUses.Select(v => v.Terminal.Id).ToList();
                    foreach (var terminalid in terminalIds)
                    {
                        QuitLive(terminalid);
                    }
                }
            }
            var uiMgr = AppManager.Instance.GetManager<IUIManager>();
            // For example, a limit of 2 with two Live players refuses the third request;
            // other-module players are not counted.
            if (_liveUses.Count >= _maxLiveNumber)
            {
                uiMgr.ShowHintMessage("ExceedMaxLiveTerminalCount");
                return null;
            }
            if (featureSource == FeatureSource.Default || featureSource == FeatureSource.Live)
            {
                // The audio queue starts before the server checks, so it is already running if a
                // later check refuses the terminal.
                AutoPlayAudioQueue.Instance.Start();
            }

            var clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            if (clientConfigurationManager.IsCartSystemVersion)
            {
                var _cartManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                // The cart's own terminal gets a locally built UsCartChannelPlayer; PlayTerminal
                // is not called, so none of the server checks below apply to it.
                if (!string.IsNullOrEmpty(_cartManager?.TerminalId) && _cartManager.TerminalId == terminalInfo.Id)
                {
                    var usLivePlayer = new UsCartChannelPlayer(terminalInfo, featureSource);
                    // Players are filed by source to match QuitLive's lookups; a Default-source
                    // player goes into neither list and is returned untracked.
                    if (featureSource == FeatureSource.Live)
                    {
                        _liveUses.Add(usLivePlayer);
                    }
                    else if (featureSource == FeatureSource.Training || featureSource == FeatureSource.Community || featureSource == FeatureSource.Service)
                    {
                        _liveUsesOnOtherModuel.Add(usLivePlayer);
                    }
                    usLivePlayer.IsLive = true;
                    return usLivePlayer;
                }
            }

            var terminalData = CloudClientManager.Live.PlayTerminal(terminalInfo.Id, featureSource, messageId, roomId);

            // A null reply from the server returns null with no hint.
            if (terminalData == null) return null;
            var rtcChatTerminalLivingInfo = terminalData.RtcChatTerminalInfo;
            if (rtcChatTerminalLivingInfo != null && rtcChatTerminalLivingInfo.IsLiving)
            {
                // Member names are joined for the translated hint: members A and B build "A,B,"
                // and TrimEnd leaves "A,B".
                if (rtcChatTerminalLivingInfo.Memebers.Count > 0)
                {
                    string userName = string.Empty;
                    foreach (var name in rtcChatTerminalLivingInfo.Memebers)
                    {
                        userName += name + ",";
                    }
                    userName = userName.TrimEnd(',');
                    var message = string.Format(TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), userName);
                    uiMgr.ShowHintMessage(message);
                }
                else
                {
                    uiMgr.ShowHintMessage("TerminalIsLivingInOtherRoom");
                }

                return null;
            }

            // Expiry of a shared terminal video is checked only for the Default source.
            if (featureSource == FeatureSource.Default && terminalData.ShareTerminalVideoExpired)
            {
                uiMgr.ShowHintMessage("ShareTerminalExpired");
                return null;
            }

            // The terminal is refused when it is offline or when neither the camera nor the
            // terminal channel is enabled, since no stream could be shown.
            if (terminalData.TerminalStatus == TerminalOnlineStatus.Offline || 
                (!terminalData.CameraLiveEnabled && !terminalData.TerminalLiveEnabled))
            {
                uiMgr.ShowHintMessage("OpenTerminalFailed");
                return null;
            }
          
            // The flags and sizes are copied into the caller's TerminalInfo before the player is
            // built, because the players read Terminal.TerminalLiveEnabled and CameraLiveEnabled.
            terminalInfo.IsMergeChannel = terminalData.IsMergeChannel;
            terminalInfo.TerminalLiveEnabled = terminalData.TerminalLiveEnabled;
            terminalInfo.TerminalWidth = terminalData.TerminalWidth;
            terminalInfo.TerminalHeight = terminalData.TerminalHeight;
            terminalInfo.CameraLiveEnabled = terminalData.CameraLiveEnabled;
            terminalInfo.CameraWidth = terminalData.CameraWidth;
            terminalInfo.CameraHeight = terminalData.CameraHeight;
            Logger.WriteLineInfo($"IsMergeChannel:{terminalData.IsMergeChannel} RequestLive :{terminalInfo.Name},TerminalWidth:{terminalData.TerminalWidth},TerminalHeight:{terminalData.TerminalHeight} " +
                                 $"CameraWidth:{terminalData.CameraWidth},CameraHeight:{terminalData.CameraHeight},");
                if (terminalInfo.IsMergeChannel)
                {
                    // A merged terminal has one stream: TerminalUrl is preferred, and an empty one
                    // falls back to CameraUrl.
                    string url = terminalData.TerminalUrl;
                    if (string.IsNullOrEmpty(url))
                    {
                        url = terminalData.CameraUrl;
                    }
                    var usLivePlayer = new UsSingleChannelPlayer(terminalInfo, url, featureSource);
                    if (featureSource == FeatureSource.Live)
                    {
                        _liveUses.Add(usLivePlayer);
                    }
                    else if (featureSource == FeatureSource.Training || featureSource == FeatureSource.Community || featureSource == FeatureSource.Service)
                    {
                        _liveUsesOnOtherModuel.Add(usLivePlayer);
                    }
                    // The player is added to its list, which for Live raises
                    // LiveUsCollectionChanged, before IsLive is set.
                    usLivePlayer.IsLive = true;
                    return usLivePlayer;
                }
                else
                {
                    var teminalUrl = terminalData.TerminalUrl;
                    var cameraUrl = terminalData.CameraUrl;
                    var usLivePlayer = new UsDualChannelPlayer(terminalInfo, teminalUrl, cameraUrl, featureSource);
                    if (featureSource == FeatureSource.Live)
                    {
                        _liveUses.Add(usLivePlayer);
                    }
                    else if (featureSource == FeatureSource.Training || featureSource == FeatureSource.Community || featureSource == FeatureSource.Service)
                    {
                        _liveUsesOnOtherModuel.Add(usLivePlayer);
                    }
                    usLivePlayer.IsLive = true;
                    return usLivePlayer;
                }
        }

        /// <summary>
        /// 仅供OpenProcedureExtend设备开启直播使用，直播时，需将返回的UsTackerVideoInfo保存在视频对象中
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="featureSource"></param>
        /// <returns></returns>
        public override OpenTerminalLiveResultData RequestLive(string terminalId, FeatureSource featureSource = FeatureSource.Training)
        {
            // Unlike the TerminalInfo overload, this path applies no MaxLiveUsLimit check, starts
            // no audio queue and has no cart shortcut.
            if (_liveUSManager.IsRefreshingTerminals) return null;

            var uiMgr = AppManager.Instance.GetManager<IUIManager>();

            var terminalData = CloudClientManager.Live.PlayTerminal(terminalId, featureSource);
            if (terminalData == null) return null;

            var rtcChatTerminalLivingInfo = terminalData.RtcChatTerminalInfo;
            if (rtcChatTerminalLivingInfo != null && rtcChatTerminalLivingInfo.IsLiving)
            {
                if (rtcChatTerminalLivingInfo.Memebers.Count > 0)
                {
                    string userName = string.Empty;
                    foreach (var name in rtcChatTerminalLivingInfo.Memebers)
                    {
                        userName += name + ",";
                    }
                    userName = userName.TrimEnd(',');
                    var message = string.Format(TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), userName);
                    uiMgr.ShowHintMessage(message);
                }
                else
                {
                    uiMgr.ShowHintMessage("TerminalIsLivingInOtherRoom");
                }
                return null;
            }

            if (terminalData.TerminalStatus == TerminalOnlineStatus.Offline)
            {
                uiMgr.ShowHintMessage("OpenTerminalFailed");
                return null;
            }
            // The fake player lets QuitLive find this terminal by source and id, and it keeps
            // CloseLiveVideo from running while the terminal is still held. The caller works from
            // the returned terminalData.
            _liveUsesOnOtherModuel.Add(new UsLiveFakePlayer(new TerminalInfo { Id = terminalId }, featureSource));

            return terminalData;
        }

        public override void QuitLive(string terminalId, FeatureSource featureSource = FeatureSource.Live)
        {
            // Quitting during a refresh returns early, leaving the player in its list and the
            // stream open.
            if (string.IsNullOrEmpty(terminalId)) return;

            if (_liveUSManager.IsRefreshingTerminals) return;

            // The audio queue is cancelled on every quit, whatever the source.
            AutoPlayAudioQueue.Instance.Cancel();

            if (featureSource == FeatureSource.Live)
            {
                // Live players are matched by terminal id only; the first match is removed.
                var usLivePlayer = _liveUses.FirstOrDefault(x => x.Terminal.Id == terminalId);
                if (usLivePlayer != null)
                {
                    _liveUses.Remove(usLivePlayer);
                    _closePlayerExecuter.Add(OnClosePlayExecute, usLivePlayer);
                }
            }
            else if (featureSource == FeatureSource.Service || featureSource == FeatureSource.Training ||
                     featureSource == FeatureSource.Default || featureSource == FeatureSource.Community)
            {
                // Other sources match on both source and id, so one terminal opened under Training
                // and Community holds two separate entries.
                var usLivePlayer = _liveUsesOnOtherModuel.FirstOrDefault(x => x.FeatureSource == featureSource && x.Terminal.Id == terminalId);
                if (usLivePlayer != null)
                {
                    _liveUsesOnOtherModuel.Remove(usLivePlayer);
                    _closePlayerExecuter.Add(OnClosePlayExecute, usLivePlayer);
                }
            }

            // The server stream is closed only when no module still holds this terminal.
            if (!_liveUses.Any(x=>x.Terminal.Id==terminalId) && !_liveUsesOnOtherModuel.Any(x=>x.Terminal.Id==terminalId))
            {
                // For example, with a terminal open under Live and Training, quitting Live removes
                // the _liveUses entry, but the Training entry keeps the stream open until it is
                // quit too.
                CloudClientManager.Live.CloseLiveVideo(terminalId);
            }
        }

        /// <summary>
        /// Raises the <see cref="LiveUsCollectionChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="CollectionChangedArgs{IUsLivePlayer}" /> instance containing the event data.</param>
        protected virtual void OnLiveUsCollectionChanged(CollectionChangedArgs<IUsLivePlayer> e)
        {
            LiveUsCollectionChanged?.Invoke(this, e);
        }

        public void CloseLive()
        {
            // The list is copied first because each QuitLive removes a player from it; only Live
            // players are quit, and other-module players stay open.
            var livePlayers = _liveUses.ToArray();

            foreach (var usLivePlayer in livePlayers)
            {
                QuitLive(usLivePlayer.Terminal.Id, FeatureSource.Live);
            }
        }

        public override void Dispose()
        {
            var systemMgr = AppManager.Instance.GetManager<ISystemManager>();
            // The same parameter is looked up again to detach the handler attached in the
            // constructor.
            var paramater = systemMgr.GetParameter<RangeIntParameter>("MaxLiveUsLimit");
            if (paramater != null)
            {
                paramater.ValueChanged -= OnParamValueChanged;
            }

            // Live players are quit first. Other-module players are then quit with their own
            // FeatureSource, so QuitLive's source-and-id lookup finds each one.
            var livePlayers = _liveUses.ToArray();
            foreach (var usLivePlayer in livePlayers)
            {
                QuitLive(usLivePlayer.Terminal.Id, FeatureSource.Live);
            }
            var livePlayersOnOtherModule = _liveUsesOnOtherModuel.ToArray();
            foreach (var usLivePlayer in livePlayersOnOtherModule)
            {
                QuitLive(usLivePlayer.Terminal.Id, usLivePlayer.FeatureSource);
            }
        }
    }
}
