/*
 * Keeps at most one ultrasound live player for a mobile client and opens and closes its server
 * stream. RequestLive(TerminalInfo) first ends any current player through CloseLive. It then asks
 * CloudClientManager.Live.PlayTerminal for stream data, refuses the terminal with a hint when a
 * check fails, and otherwise builds a single- or dual-channel player. That player is stored in
 * CurrentUsLivePlayer, whose setter raises CurrentUsLivingChanged. The string overload stores a
 * UsLiveFakePlayer and returns the raw server data to the caller instead. CloseLive and Dispose go
 * through QuitLive, which hands the current player to the base closing executer and closes the
 * server video by terminal id.
 */
using System;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.ConstValue;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Shared.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    /// <inheritdoc />
    /// <summary>
    /// Mobile(Ios/Android) use UltrasonicMachineManager
    /// 仅支支持一个设备直通，通过开关机控制打开与关闭
    /// </summary>
    public class MobileUltrasonicMachineLive : UltrasonicMachineLive
    {
        /// <summary>
        /// Only one player is tracked; a new RequestLive closes the previous one before replacing
        /// it.
        /// </summary>
        private IUsLivePlayer _currentUsLivePlayer;
        /// <summary>
        /// CurrentUsLivingChanged
        /// </summary>
        public event EventHandler<IUsLivePlayer> CurrentUsLivingChanged;

        /// <summary>
        /// Gets the state of the now. 
        /// ex:Us state is Documennt or user is live view ,now state can set
        /// </summary>
        /// <value>
        /// The state of the now.
        /// </value>
        public IUsLivePlayer CurrentUsLivePlayer
        {
            get { return _currentUsLivePlayer; }
            private set
            {
                // The comparison is by reference. Assigning the player already stored raises
                // nothing. Assigning null after a player raises CurrentUsLivingChanged with null,
                // which is how CloseLive reports that live has ended.
                if (_currentUsLivePlayer != value)
                {
                    _currentUsLivePlayer = value;
                    CurrentUsLivingChanged?.Invoke(this, CurrentUsLivePlayer);
                }
            }
        }

        /// <summary>
        /// A null player is ignored, so CloseLive-style callers need not check first; otherwise the
        /// player's terminal id and source are passed to the override below.
        /// </summary>
        private void QuitLive(IUsLivePlayer currentUsLivePlayer)
        {
            if (currentUsLivePlayer == null)
                return;
            QuitLive(currentUsLivePlayer.Terminal.Id, currentUsLivePlayer.FeatureSource);
        }

        public MobileUltrasonicMachineLive(IvCloudClientManager cloudClientManager) : base(cloudClientManager)
        {

        }

        /// <summary>
        /// 关闭直播
        /// </summary>
        public void CloseLive()
        {
            // QuitLive reads CurrentUsLivePlayer and hands it to the closing executer, so it must
            // run before the property is cleared; clearing first would make QuitLive see null and
            // close nothing.
            if (CurrentUsLivePlayer != null)
            {
                QuitLive(CurrentUsLivePlayer);
                CurrentUsLivePlayer = null;
            }

        }

        /// <summary>
        /// Disposal only ends the current live player; no other state is released here.
        /// </summary>
        public override void Dispose()
        {
            CloseLive();
        }

        /// <inheritdoc />
        public override void QuitLive(string terminalId, FeatureSource featureSource = FeatureSource.Live)
        {
            // A null or empty id returns at once, so neither the audio queue nor the server stream
            // is touched.
            if (string.IsNullOrEmpty(terminalId))
                return;

            // Stops the AutoPlayAudioQueue that RequestLive starts for the Default and Live
            // sources.
            AutoPlayAudioQueue.Instance.Cancel();

            // The player handed over is the one in CurrentUsLivePlayer, since this class tracks
            // only one; the server side is closed by id on the next line.
            _closePlayerExecuter.Add(OnClosePlayExecute, CurrentUsLivePlayer);

            CloudClientManager.Live.CloseLiveVideo(terminalId);
        }

        /// <summary>
        /// Request Live connection
        /// </summary>
        /// <param name="terminalInfo"></param>
        /// <param name="featureSource"></param>
        /// <param name="messageId"></param>
        /// <param name="roomId"></param>
        /// <returns></returns>
        public override IUsLivePlayer RequestLive(TerminalInfo terminalInfo, FeatureSource featureSource = FeatureSource.Live, string messageId = "", string roomId ="")
        {
            // Closing runs before any check, so a request that later fails or is refused still
            // ends the previous live view.
            CloseLive();

            // Only Default and Live requests start the audio queue; Training and other sources do
            // not.
            if (featureSource == FeatureSource.Default || featureSource == FeatureSource.Live)
            {
                AutoPlayAudioQueue.Instance.Start();
            }

            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var platformMgr = AppManager.Instance.GetManager<IPlatformManager>();

            // A null reply from the server returns null with no hint shown.
            var terminalData = CloudClientManager.Live.PlayTerminal(terminalInfo.Id, featureSource, messageId, "");
            if (terminalData == null)
                return null;

            var rtcChatTerminalLivingInfo = terminalData.RtcChatTerminalInfo;
            if (rtcChatTerminalLivingInfo != null && rtcChatTerminalLivingInfo.IsLiving)
            {
                // A terminal already streaming into an RTC chat room is refused. Member names are
                // joined for the translated hint: members A and B build "A,B," and TrimEnd leaves
                // "A,B".
                if (rtcChatTerminalLivingInfo.Memebers.Count > 0)
                {
                    string userName = string.Empty;
                    foreach (var name in rtcChatTerminalLivingInfo.Memebers)
                    {
                        userName += name + ",";
                    }
                    userName = userName.TrimEnd(',');
                    var message = string.Format(TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), userName);
                    // Hints go through MainDispatcher.Invoke, so ShowHintMessage runs on the
                    // platform's main dispatcher.
                    platformMgr.MainDispatcher.Invoke(() => { uiManager.ShowHintMessage(message); });
                }
                else
                {
                    platformMgr.MainDispatcher.Invoke(() => { uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom"); });
                }
                return null;
            }

            // Expiry of a shared terminal video is checked only for the Default source.
            if (featureSource == FeatureSource.Default && terminalData.ShareTerminalVideoExpired)
            {
                platformMgr.MainDispatcher.Invoke(() => { uiManager.ShowHintMessage("ShareTerminalExpired"); });
                return null;
            }

            if (terminalData.TerminalStatus == TerminalOnlineStatus.Offline)
            {
                platformMgr.MainDispatcher.Invoke(() => { uiManager.ShowHintMessage("OpenTerminalFailed"); });
                return null;
            }

            // Capabilities and frame sizes are copied into the caller's TerminalInfo before any
            // player is built, because the players read Terminal.TerminalLiveEnabled and
            // CameraLiveEnabled to decide which channels to open.
            terminalInfo.IsMergeChannel = terminalData.IsMergeChannel;
            terminalInfo.TerminalLiveEnabled = terminalData.TerminalLiveEnabled;
            terminalInfo.TerminalWidth = terminalData.TerminalWidth;
            terminalInfo.TerminalHeight = terminalData.TerminalHeight;
            terminalInfo.CameraLiveEnabled = terminalData.CameraLiveEnabled;
            terminalInfo.CameraWidth = terminalData.CameraWidth;
            terminalInfo.CameraHeight = terminalData.CameraHeight;
            
            if (terminalInfo.IsMergeChannel)
            {
                // A merged terminal has one stream: TerminalUrl is preferred, and an empty one
                // falls back to CameraUrl.
                string url = terminalData.TerminalUrl;
                if (string.IsNullOrEmpty(url))
                {
                    url = terminalData.CameraUrl;
                }
                
                // This assignment raises CurrentUsLivingChanged, so handlers run before IsLive is
                // set to true on the next line.
                CurrentUsLivePlayer = new UsSingleChannelPlayer(terminalInfo, url, featureSource);
                CurrentUsLivePlayer.IsLive = true;
                return CurrentUsLivePlayer;
            }
            else
            {
                var teminalUrl = terminalData.TerminalUrl;
                var cameraUrl = terminalData.CameraUrl;

                // Both URLs are passed as received; the dual-channel player opens only the
                // channels whose enabled flag is set.
                CurrentUsLivePlayer = new UsDualChannelPlayer(terminalInfo, teminalUrl, cameraUrl, featureSource);
                CurrentUsLivePlayer.IsLive = true;
                return CurrentUsLivePlayer;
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
            // Unlike the TerminalInfo overload, this path closes no current player first and
            // starts no audio queue.
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var terminalData = CloudClientManager.Live.PlayTerminal(terminalId, featureSource);
            if (terminalData == null)
                return null;
            var platformMgr = AppManager.Instance.GetManager<IPlatformManager>();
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
                    platformMgr.MainDispatcher.Invoke(() => { uiManager.ShowHintMessage(message); });
                }
                else
                {
                    platformMgr.MainDispatcher.Invoke(() => { uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom"); });
                }
                return null;
            }

            if (terminalData.TerminalStatus == TerminalOnlineStatus.Offline)
            {
                uiManager = AppManager.Instance.GetManager<IUIManager>();
                platformMgr.MainDispatcher.Invoke(() => { uiManager.ShowHintMessage("OpenTerminalFailed"); });
                return null;
            }
            // Only the terminal id is recorded, in a fake player, so a later CloseLive can still
            // quit this terminal. CurrentUsLivePlayer is overwritten without QuitLive being called
            // on the previous player. IsLive is never set here; the caller works from the returned
            // terminalData.
            CurrentUsLivePlayer = new UsLiveFakePlayer(new TerminalInfo { Id = terminalId }, featureSource);

            return terminalData;
        }
    }
}
