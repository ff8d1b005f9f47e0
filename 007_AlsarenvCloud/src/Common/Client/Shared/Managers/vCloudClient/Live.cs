/*
 * Sends live-video requests for terminals over a ClientLeaf and turns the replies into status
 * values or result objects. Initialize must run before anything else: it stores the account id and
 * the leaf, looks up the platform manager whose LoginSource most requests carry, and subscribes to
 * MessageArrived. Dispose clears the account id, unsubscribes and drops the leaf. Each request is
 * taken from MessagePool inside a using block and sent with a 10000 timeout. Most methods log
 * exceptions and return a fallback (Offline, false or an offline result), but
 * CheckRtcChatTerminalLiving and PlayTerminal let exceptions reach the caller, and
 * GetTerminalLiveInfo rethrows TerminalNotOnlineException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.MFM;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using static Alsaren.vCloud.Protocol.Messages.Client.CCR;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Rtc;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// One instance serves one account; the state below is set by Initialize and cleared by
    /// Dispose, so the request methods depend on that order.
    /// </summary>
    public class Live : ILive
    {
        /// <summary>
        /// Sent as UserId on the open and close requests; Dispose resets it to an empty string.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Carries every request; it is null before Initialize and after Dispose, which the methods
        /// using ?. tolerate by treating it as no reply.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Supplies LoginSource for the open and close requests; only Initialize assigns it.
        /// </summary>
        private IPlatformManager _platformManager;

        public string AccountId => _accountId;

        /// <summary>
        /// Takes the platform manager from AppManager.Instance at call time, so that manager must
        /// already be registered when this runs.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            // Dispose removes this handler again, so Initialize and Dispose should be called in
            // pairs.
            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        #region ILive implementation

        /// <summary>
        /// Returns the status the server reports; a missing reply or any exception yields Offline,
        /// so callers cannot tell a failed query from an offline terminal.
        /// </summary>
        public async Task<TerminalOnlineStatus> CheckTerminalOnlineStatusAsync(string terminalId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<CheckTerminalOnlineStatusRequest>())
                {
                    request.TerminalId = terminalId;
                    // The same 10000 timeout value is passed on every request in this class.
                    var result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var statusResult = CheckTerminalOnlineStatusResult.Convert(result);
                        return statusResult.Status;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Checke Terminal Online State Error:{e}");
            }
            return TerminalOnlineStatus.Offline;
        }

        /// <summary>
        /// Asks the server to open video for the terminal under this account and login source.
        /// </summary>
        public async Task<bool> PlayLiveVideoAsync(string terminalId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<OpenVideoRequest>())
                {
                    request.UserId = _accountId;
                    request.TerminalId = terminalId;
                    // OpenVideoRequest names this field Source, while CloseVideoRequest calls the
                    // same value LoginSource.
                    request.Source = _platformManager.LoginSource;
                    var result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        // Only an OK result counts as success; a failure result code returns false.
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Play Live Video Error:{e}");
            }
            return false;
        }

        /// <summary>
        /// Async form of CloseLiveVideo; any failure or non-OK reply returns false after logging.
        /// </summary>
        public async Task<bool> CloseLiveVideoAsync(string terminalId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<CloseVideoRequest>())
                {
                    request.UserId = _accountId;
                    request.TerminalId = terminalId;
                    request.LoginSource = _platformManager.LoginSource;
                    // Unlike the open call, this uses _clientLeaf without ?., so a call after
                    // Dispose throws inside the try and ends as a logged false.
                    var result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Close Live Video async Error:{e}");
            }
            return false;
        }

        /// <summary>
        /// Blocking form of CloseLiveVideoAsync: the caller waits for the reply or the timeout,
        /// with the same OK-only success rule.
        /// </summary>
        public bool CloseLiveVideo(string terminalId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<CloseVideoRequest>())
                {
                    request.UserId = _accountId;
                    request.TerminalId = terminalId;
                    request.LoginSource = _platformManager.LoginSource;
                    var result = _clientLeaf.Send(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Close Live Video Error:{e}");
            }
            return false;
        }

        /// <summary>
        /// Has no try/catch, so send or conversion errors reach the caller; returns null when there
        /// is no reply or the reply does not convert.
        /// </summary>
        public RtcChatTerminalLivingInfo CheckRtcChatTerminalLiving(string termianlId)
        {
            using (var request = MessagePool.GetMessage<RtcChatTerminalLivingRequest>())
            {
                request.TerminalId = termianlId;
                var result = _clientLeaf.Send(request, 10000);
                if (result != null)
                {
                    var msg = RtcChatTerminalLivingResult.Convert(result);
                    if (msg != null)
                    {
                        // Copies the living flag, room id and member list into a client-side info
                        // object.
                        return new RtcChatTerminalLivingInfo(msg.IsLiving, msg.RoomId, msg.Memebers);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Opens a terminal's live view and yields one of three result shapes, or null when there
        /// is no usable reply; exceptions are not caught here. roomId defaults to an empty string
        /// when the caller has no room.
        /// </summary>
        public OpenTerminalLiveResultData PlayTerminal(string terminalId, FeatureSource featureSource, string messageId,
            string roomId = "")
        {
            using (var request = MessagePool.GetMessage<OpenTerminalLiveRequest3>())
            {
                request.UserId = _accountId;
                request.TerminalId = terminalId;
                request.Source = _platformManager.LoginSource;
                request.FeatureSource = featureSource;
                request.MessageId = messageId;
                request.RoomId = roomId;
                // The ?. makes a disposed or uninitialized leaf give a null result, which falls
                // through to the final return null.
                var result = _clientLeaf?.Send(request, 10000);

                if (result != null)
                {
                    var resultMessage = ResultMessage.Convert(result);

                    // The expired check runs on the generic result code before the reply is
                    // decoded as OpenTerminalLiveResult3, so an expired share returns only that
                    // flag with all other fields at their defaults.
                    if (resultMessage == ShareTerminalVideoExpired)
                    {
                        return new OpenTerminalLiveResultData()
                        {
                            ShareTerminalVideoExpired = true
                        };
                    }

                    var msg = OpenTerminalLiveResult3.Convert(result);
                    if (msg != null)
                    {
                        if (msg.IsRtcLiving) //回传RTC ChatRoom资讯
                        {
                            // Only RtcChatTerminalInfo is filled here; status, URLs and sizes stay
                            // at their defaults, so callers must check this field first.
                            return new OpenTerminalLiveResultData()
                            {
                                RtcChatTerminalInfo = new RtcChatTerminalLivingInfo(msg.IsRtcLiving, msg.RoomId, msg.Memebers)
                            };
                        }
                        else
                        {
                            var status = msg.TerminalStatus;

                            // An offline terminal returns just its status, without URLs or sizes.
                            if (status == TerminalOnlineStatus.Offline)
                            {
                                return new OpenTerminalLiveResultData()
                                {
                                    TerminalStatus = status
                                };
                            }

                            // Online case: terminal and camera URLs, enable flags and sizes are
                            // copied for the caller to start playback.
                            return new OpenTerminalLiveResultData()
                            {
                                TerminalStatus = msg.TerminalStatus,
                                IsMergeChannel = msg.IsMergeChannel,
                                TerminalUrl = msg.TerminalUrl,
                                TerminalLiveEnabled = msg.TerminalLiveEnabled,
                                TerminalWidth = msg.TerminalWidth,
                                TerminalHeight = msg.TerminalHeight,
                                CameraUrl = msg.CameraUrl,
                                CameraLiveEnabled = msg.CameraLiveEnabled,
                                CameraWidth = msg.CameraWidth,
                                CameraHeight = msg.CameraHeight
                            };
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opens a shared terminal's live view using the caller-given source instead of the
        /// platform manager's login source, and always returns an object rather than null.
        /// </summary>
        public PlayShareTerminalVideoResult PlayShareTerminal(string terminalId, string messageId,
            LoginSource source)
        {
            try
            {
                using (var request = MessagePool.GetMessage<OpenShareTerminalLiveRequest>())
                {
                    request.UserId = _accountId;
                    request.TerminalId = terminalId;
                    request.MessageId = messageId;
                    request.Source = source;
                    var result = _clientLeaf?.Send(request, 10000);

                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == ShareTerminalVideoExpired)
                        {
                            // Expired share: first argument true, status Offline, third argument
                            // false, no channel data.
                            return new PlayShareTerminalVideoResult(true, TerminalOnlineStatus.Offline, false,
                                null);
                        }

                        // The reply is decoded here as OpenTerminalLiveResult, not the
                        // OpenTerminalLiveResult3 that PlayTerminal uses.
                        var urlNotifications = ConvertToChannelList(terminalId, result);
                        // Online status is reported only when at least one channel with a URL was
                        // found; a reply with none falls through to the offline result below.
                        if (urlNotifications.Any())
                        {
                            return new PlayShareTerminalVideoResult(false, TerminalOnlineStatus.Online,
                                true,
                                new LiveChannelDatas(terminalId, urlNotifications, TerminalOnlineStatus.Online));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Play Live Video Error:{e}");
            }

            // Shared fallback for no reply, no usable channel, or a logged exception.
            return new PlayShareTerminalVideoResult(false, TerminalOnlineStatus.Offline, false,
                null);
        }

        /// <summary>
        /// Builds at most two notifications, terminal first and then camera, each from the first
        /// Online status for that channel description. Example: statuses [camera Online url "c",
        /// terminal Online url ""] give one camera entry, because the terminal match has an empty
        /// URL and is skipped.
        /// </summary>
        List<UrlNotification> ConvertToChannelList(string terminalId, Message result)
        {
            var notifications = new List<UrlNotification>();
            var msg = OpenTerminalLiveResult.Convert(result);
            if (msg != null)
            {
                // Materialised once so the two FirstOrDefault scans below do not each enumerate
                // the source sequence.
                var statusMessages = msg.VideoStatusMessages.ToList();
                var terminalStatus = statusMessages.FirstOrDefault(c =>
                    c.Status == OnlineStatus.Online &&
                    c.Channel.ChannelDescription == ChannelDescription.TerminalChannel);
                var cameraStatus =
                    statusMessages.FirstOrDefault(c =>
                        c.Status == OnlineStatus.Online &&
                        c.Channel.ChannelDescription == ChannelDescription.CameraChannel);

                if (terminalStatus != null)
                {
                    var channel = terminalStatus.Channel;
                    // A matching Online channel without a URL adds nothing, so it cannot make the
                    // caller report Online.
                    if (!string.IsNullOrEmpty(channel?.Url))
                    {
                        var notification = new UrlNotification
                        {
                            Id = terminalId,
                            LiveUrl = channel.Url,
                            OpenStatus = terminalStatus.Status,
                            Description = ChannelDescription.TerminalChannel,
                            TerminalSource = terminalStatus.TerminalSource
                        };

                        notifications.Add(notification);
                        Logger.WriteLineInfo("Share LIVE:Terminal URL:" + channel.Url);
                    }
                }

                if (cameraStatus != null)
                {
                    var channel = cameraStatus.Channel;
                    if (!string.IsNullOrEmpty(channel?.Url))
                    {
                        var notification = new UrlNotification
                        {
                            Id = terminalId,
                            LiveUrl = channel.Url,
                            OpenStatus = cameraStatus.Status,
                            Description = ChannelDescription.CameraChannel,
                            TerminalSource = cameraStatus.TerminalSource
                        };
                        notifications.Add(notification);
                        Logger.WriteLineInfo("Share LIVE:Camera URL:" + channel.Url);
                    }
                }
            }
            return notifications;
        }

        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
        }

        /// <summary>
        /// Unsubscribes before dropping the leaf so the leaf no longer keeps this instance
        /// reachable through its event.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            // The null check lets Dispose run before Initialize or twice without throwing.
            if (_clientLeaf != null)
                _clientLeaf.MessageArrived -= OnMessageArrived;
            _clientLeaf = null;
        }

        /// <summary>
        /// Returns null without sending anything when terminalId is null or empty. Returns null
        /// when there is no reply or it does not convert, and also after logging any other
        /// exception. Throws TerminalNotOnlineException when the session is unauthenticated or both
        /// channels are disabled.
        /// </summary>
        public TerminalInfo GetTerminalLiveInfo(string terminalId)
        {
            if (!string.IsNullOrEmpty(terminalId))
            {
                try
                {
                    using (var request = MessagePool.GetMessage<GetTerminalLiveInfoResquest3>())
                    {
                        request.TerminalId = terminalId;
                        var result = _clientLeaf?.Send(request, 10000);
                        if (result != null)
                        {
                            var resultMessage = ResultMessage.Convert(result);
                            // SessionUnauthenticated is checked on the generic result before the
                            // reply is decoded as GetTerminalLiveInfoResult3.
                            if (resultMessage == SessionUnauthenticated)
                            {
                                throw new TerminalNotOnlineException();
                            }

                            var msg = GetTerminalLiveInfoResult3.Convert(result);
                            if (msg != null)
                            {
                                // Example: TerminalLiveEnabled false and CameraLiveEnabled true
                                // returns info; both false throws, since nothing could be played.
                                if (!msg.TerminalLiveEnabled && !msg.CameraLiveEnabled)
                                {
                                    throw new TerminalNotOnlineException();
                                }

                                // Carries both the normal sizes and the separate Rtc sizes, with
                                // IsSupportRtc telling the caller which set applies.
                                return new TerminalInfo()
                                {
                                    TerminalLiveEnabled = msg.TerminalLiveEnabled,
                                    CameraLiveEnabled = msg.CameraLiveEnabled,
                                    IsMergeChannel = msg.IsMergeChannel,
                                    TerminalWidth = msg.TerminalWidth,
                                    TerminalHeight = msg.TerminalHeight,
                                    CameraWidth = msg.CameraWidth,
                                    CameraHeight = msg.CameraHeight,
                                    IsSupportRtc = msg.IsSupportRtc,
                                    RtcTerminalWidth = msg.RtcTerminalWidth,
                                    RtcTerminalHeight = msg.RtcTerminalHeight,
                                    RtcCameraWidth = msg.RtcCameraWidth,
                                    RtcCameraHeight = msg.RtcCameraHeight
                                };
                            }
                        }
                    }
                }
                catch (TerminalNotOnlineException e)
                {
                    // This catch sits before the general one so the not-online exception reaches
                    // the caller instead of being logged and turned into null.
                    throw e;
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Checke Terminal Online State Error:{e}");
                }
            }
            return null;
        }

        #endregion ILive implementation
    }

    /// <summary>
    /// Pairs a terminal id with its channel URL notifications, as built by ConvertToChannelList.
    /// </summary>
    public class VideoOpendArg
    {
        public string TerminalId { get; }
        public List<UrlNotification> UrlNotifications { get; }

        public VideoOpendArg(string terminalId, List<UrlNotification> urlNotifications)
        {
            TerminalId = terminalId;
            // A null list becomes an empty one, so UrlNotifications is never null and can be
            // enumerated directly.
            UrlNotifications = urlNotifications ?? new List<UrlNotification>();
        }
    }
}
