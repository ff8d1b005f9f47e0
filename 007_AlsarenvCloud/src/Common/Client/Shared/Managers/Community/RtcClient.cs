/*
 * Connects to an RTC server over a TCP leaf opened from a "host:port" string, and sends chat and
 * terminal-live requests through it synchronously with a timeout argument of 10000. A connection
 * keeper watches the leaf, and when it goes offline the client raises Disconnected. Each request
 * method fills a pooled message, sends it, and maps the reply to a ChatRequestResult. On the
 * success paths it also enters a platform RTC room with the signature from the reply, and a
 * missing or unmapped reply throws InvalidOperationException. Dispose stops the keeper, closes the
 * leaf and then exits the room.
 */
using System;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Rtc;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Enums;


namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    internal class RtcClient : IDisposable
    {
        /// <summary>
        /// Set only by CreateClientLeaf and set to null by Dispose, so the request methods, which
        /// dereference it with "!", require a client that has not been disposed.
        /// </summary>
        private ClientLeaf? _clientLeaf;

        /// <summary>
        /// Resolved once in the constructor from AppManager; it supplies the RTC rooms entered on
        /// successful requests.
        /// </summary>
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Exists only when the leaf was online at creation; its Offlined event is relayed as
        /// Disconnected.
        /// </summary>
        private ConnectionKeeper? _connectionKeeper;
        /// <summary>
        /// Always raised with DisconnectedType.ByClient, whatever the cause of the drop, and with
        /// the keeper's sender passed through.
        /// </summary>
        public event EventHandler<DisconnectedType>? Disconnected;
        /// <summary>
        /// Holds the room entered by the latest successful request; each success replaces it with a
        /// newly created room.
        /// </summary>
        private IRtcRoom? _rtcRoom;
        /// <summary>
        /// Set from the constructor argument; the request methods take their own roomId parameter
        /// and do not read this value.
        /// </summary>
        public string ChatRoomId { get; }
        public string AccountId { get; }

        /// <summary>
        /// The url must be "host:port": "host:9000" gives host "host" and port 9000. A url without
        /// a colon throws IndexOutOfRangeException, and a non-numeric port throws FormatException.
        /// </summary>
        private void CreateClientLeaf(string url)
        {
            var strArray = url.Split(':');
            var ipAddress = strArray[0];
            var port = Convert.ToInt32(strArray[1]);
            var tcpCreator = new TcpCreator(ipAddress, port);
            _clientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, tcpCreator);

            // If the leaf is not online right after construction, the method throws before any
            // keeper is created, so the constructor fails too.
            if (_clientLeaf.Online == false)
            {
                throw new Exception("RtcClient not connect");
            }

            // The handler is attached before Start, so any Offlined raised once watching begins
            // reaches OnOfflined.
            _connectionKeeper = new ConnectionKeeper(_clientLeaf);
            _connectionKeeper.Offlined += OnOfflined;
            _connectionKeeper.Start();
        }

        /// <summary>
        /// ChatRoomId is set before connecting. If CreateClientLeaf throws, no instance is
        /// returned, so Dispose is never called for it.
        /// </summary>
        public RtcClient(string url, string roomId)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ChatRoomId = roomId;
            CreateClientLeaf(url);
        }

        private void OnOfflined(object? sender, EventArgs e)
        {
            Disconnected?.Invoke(sender, DisconnectedType.ByClient);
        }

        /// <summary>
        /// Succeeds only on an RtcChatResult with LiveState OK, and then enters the room as a chat,
        /// in speech mode when onlyAudio is true and in video mode otherwise. Four result codes map
        /// to failure states, and everything else, including a null reply, throws.
        /// </summary>
        public ChatRequestResult RequestRtcChatLive(string roomId, string accountId,
            AccountType accountType, string recipientId, bool onlyAudio = false)
        {
            // The pooled request is disposed on every exit path, returns and throws alike, after
            // the reply has been read.
            using var request = MessagePool.GetMessage<RtcChatRequest>();
            request.RoomId = roomId;
            request.SubscriberId = accountId;
            request.SubscriberType = accountType;
            request.RecipientId = recipientId;
            request.OnlyAudio = onlyAudio;

            var message = _clientLeaf!.Send(request, 10000);
            if (message is not null)
            {
                // A chat result whose state is not OK does not return here; it falls through to
                // the ResultMessage checks below.
                if (RtcChatResult.Convert(message) is { } chatResult && chatResult.LiveState == RtcLiveState.OK)
                {
                    var signature = chatResult.Signature;
                    RegisterChatVideo(roomId, true, signature, onlyAudio);
                    return new ChatRequestResult(LiveStates.OK);
                }
                //账号不存在
                if (ResultMessage.Convert(message) is { } resultMessage)
                {
                    // Only these four codes are mapped. Any other code, such as CCR.OK, reaches
                    // the throw at the end.
                    if (resultMessage == CCR.GivenAccountNotExists)
                    {
                        return new ChatRequestResult(LiveStates.FriendsAccountIsNotExsiting);
                    }
                    if (resultMessage == CCR.SessionUnauthenticated)
                    {
                        return new ChatRequestResult(LiveStates.AccountUnauthenticated);
                    }
                    //对方忙
                    if (resultMessage == CCR.IsBusy)
                    {
                        return new ChatRequestResult(LiveStates.OtherIsBusy);
                    }
                    //会话忙
                    if (resultMessage == CCR.AlreadyStarted)
                    {
                        return new ChatRequestResult(LiveStates.TalkIsBusy);
                    }
                }
            }
            // Reached when Send returns null or when the reply matches none of the cases above.
            throw new InvalidOperationException("RequestRtcChatLive");
        }

        /// <summary>
        /// Follows the same reply mapping as RequestRtcChatLive, but it also sends a terminal ID,
        /// sets no SubscriberType and always enters the room in video mode.
        /// </summary>
        public ChatRequestResult RequestRemoteDiagnosisChatLive(string roomId, string accountId,
            string recipientId, string terminalId)
        {
            using var request = MessagePool.GetMessage<RtcRemoteDiagnosisRequest>();
            request.RoomId = roomId;
            request.SubscriberId = accountId;
            request.RecipientId = recipientId;
            request.TerminalId = terminalId;

            var message = _clientLeaf!.Send(request, 10000);
            if (message is not null)
            {
                if (RtcChatResult.Convert(message) is { } chatResult && chatResult.LiveState == RtcLiveState.OK)
                {
                    var signature = chatResult.Signature;
                    RegisterChatVideo(roomId, true, signature, false);
                    return new ChatRequestResult(LiveStates.OK);
                }
                //账号不存在
                if (ResultMessage.Convert(message) is { } resultMessage)
                {
                    if (resultMessage == CCR.GivenAccountNotExists)
                    {
                        return new ChatRequestResult(LiveStates.FriendsAccountIsNotExsiting);
                    }
                    if (resultMessage == CCR.SessionUnauthenticated)
                    {
                        return new ChatRequestResult(LiveStates.AccountUnauthenticated);
                    }
                    //对方忙
                    if (resultMessage == CCR.IsBusy)
                    {
                        return new ChatRequestResult(LiveStates.OtherIsBusy);
                    }
                    //会话忙
                    if (resultMessage == CCR.AlreadyStarted)
                    {
                        return new ChatRequestResult(LiveStates.TalkIsBusy);
                    }
                }
            }
            throw new InvalidOperationException("RequestRemoteDiagnosisChatLive");
        }

        /// <summary>
        /// Only CCR.OK succeeds, and no RTC room is entered. Any other reply or a null reply
        /// throws.
        /// </summary>
        public ChatRequestResult RequestRejectRtcChatLive(string roomId, string accountId)
        {
            using var request = MessagePool.GetMessage<RtcRejectChatRequest>();
            request.RoomId = roomId;
            request.SubscriberId = accountId;

            var message = _clientLeaf!.Send(request, 10000);
            if (message is not null)
            {
                if (ResultMessage.Convert(message) is { } resultMessage)
                {
                    if (resultMessage == CCR.OK)
                    {
                        return new ChatRequestResult(LiveStates.OK);
                    }
                }
            }
            throw new InvalidOperationException("RequestRejectRtcChatLive");
        }

        /// <summary>
        /// SubscriberType is always User. onlyAudio is not sent to the server; it only chooses the
        /// local room mode on success, and an Offline code maps to FriendsAccountIsOffline.
        /// </summary>
        public ChatRequestResult RequestJoinRtcChatLive(string roomId, string accountId, bool onlyAudio)
        {
            using var request = MessagePool.GetMessage<RtcJoinChatRequest>();
            request.RoomId = roomId;
            request.SubscriberId = accountId;
            request.SubscriberType = AccountType.User;

            var message = _clientLeaf!.Send(request, 10000);
            if (message is not null)
            {
                if (RtcChatResult.Convert(message) is { } chatResult && chatResult.LiveState == RtcLiveState.OK)
                {
                    var signature = chatResult.Signature;
                    RegisterChatVideo(roomId, true, signature, onlyAudio);
                    return new ChatRequestResult(LiveStates.OK);
                }

                if (ResultMessage.Convert(message) is { } resultMessage)
                {
                    if (resultMessage == CCR.Offline)
                    {
                        return new ChatRequestResult(LiveStates.FriendsAccountIsOffline);
                    }
                }
            }
            throw new InvalidOperationException("RequestRtcChatLive");
        }

        /// <summary>
        /// The initiator is always sent as a User. Only CCR.OK succeeds, and no room is entered.
        /// </summary>
        public ChatRequestResult CancelRequestChat(string roomId, string initiatorId, string recipientId)
        {
            using var request = MessagePool.GetMessage<RtcCancelChatRequest>();
            request.RoomId = roomId;
            request.InitiatorId = initiatorId;
            request.RecipientId = recipientId;
            request.InitiatorType = AccountType.User;

            var message = _clientLeaf!.Send(request, 10000);
            if (message is not null)
            {
                if (ResultMessage.Convert(message) is { } resultMessage)
                {
                    if (resultMessage == CCR.OK)
                    {
                        return new ChatRequestResult(LiveStates.OK);
                    }
                }
            }
            throw new InvalidOperationException("RequestCancelRtcChatLive");
        }

        /// <summary>
        /// OK and TerminalIsLiving both enter the room as a non-chat video stream, and the result
        /// carries the enum name, for example "TerminalIsLiving". ApplyExist returns OK without
        /// entering a room.
        /// </summary>
        public ChatRequestResult RequestTerminalLive(string roomId, string terminalId, string accountId, string messageId)
        {
            using var request = MessagePool.GetMessage<RtcTerminalLiveRequest2>();
            request.TerminalId = terminalId;
            request.RoomId = roomId;
            request.SubscriberId = accountId;
            request.MessageId = messageId;

            var message = _clientLeaf!.Send(request, 10000);
            if (message is not null)
            {
                if (RtcLiveCommonResult.Convert(message) is { } liveResult
                    && (liveResult.State == RtcLiveState.OK || liveResult.State == RtcLiveState.TerminalIsLiving))
                {
                    var signature = liveResult.Signature;
                    RegisterChatVideo(roomId, false, signature, false);
                    return new ChatRequestResult(liveResult.State.ToString());
                }
                //已经在其他房间存在
                if (TerminalIsLivingInOtherRoom.Convert(message) is { })
                {
                    return new ChatRequestResult(LiveStates.TerminalIsLivingInOtherRoom);
                }

                if (ResultMessage.Convert(message) is { } resultMessage)
                {
                    if (resultMessage == CCR.ShareTerminalVideoExpired)
                    {
                        return new ChatRequestResult(LiveStates.ShareTerminalExpired);
                    }

                    if (resultMessage == CCR.GivenAccountNotExists)
                    {
                        return new ChatRequestResult(LiveStates.TerminalNotExist);
                    }

                    if (resultMessage == CCR.SessionUnauthenticated)
                    {
                        return new ChatRequestResult(LiveStates.TerminalOffLine);
                    }

                    if (resultMessage == CCR.ApplyExist)
                    {
                        return new ChatRequestResult(LiveStates.OK);
                    }
                }

                // This is the final fallback: a live result with any other state returns that
                // state's name without entering a room. Only a null or unrecognised reply reaches
                // the throw.
                if (RtcLiveCommonResult.Convert(message) is { } liveResult2)
                {
                    return new ChatRequestResult(liveResult2.State.ToString());
                }
            }
            throw new InvalidOperationException("RequestTerminalLive");
        }

        /// <summary>
        /// 停止终端画面共享
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="terminalId"></param>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public ChatRequestResult RequestStopTerminalLive(string roomId, string terminalId, string accountId)
        {
            // Success here only reports OK; the method does not exit the RTC room entered by
            // RequestTerminalLive.
            using var request = MessagePool.GetMessage<RtcStopTerminalLiveRequest>();
            request.TerminalId = terminalId;
            request.RoomId = roomId;
            request.SubscriberId = accountId;

            var message = _clientLeaf!.Send(request, 10000);
            if (message is not null)
            {
                if (ResultMessage.Convert(message) is { } resultMessage)
                {
                    //账号不存在
                    if (resultMessage == CCR.GivenAccountNotExists)
                    {
                        return new ChatRequestResult(LiveStates.TerminalNotExist);
                    }
                    if (resultMessage == CCR.SessionUnauthenticated)
                    {
                        return new ChatRequestResult(LiveStates.TerminalOffLine);
                    }
                    if (resultMessage == CCR.OK)
                    {
                        return new ChatRequestResult(LiveStates.OK);
                    }
                }
            }
            throw new InvalidOperationException("RequestStopTerminalLive");
        }


        /// <summary>
        /// The keeper is unhooked and stopped before the leaf closes, so the close does not raise
        /// Disconnected. The chat video is unregistered even when both were already null, so repeat
        /// calls are harmless here.
        /// </summary>
        /// <summary>
        /// The chat video of the room: the platform's RTC room, entered with the server's signature.
        /// </summary>
        private void RegisterChatVideo(string roomId, bool isChat, string userSign, bool onlyAudio = false)
        {
            // A new room is created on every call, and _rtcRoom then points to the newest one.
            _rtcRoom = _platformManager.LivePlayManager.CreateRtcRoom();
            // A numeric roomId is passed as an integer ("1024" gives 1024), while a non-numeric
            // one such as "abc" gives 0. onlyAudio chooses Speech over Video.
            _rtcRoom.Enter(AccountId, isChat, int.TryParse(roomId, out var integerRoomId) ? integerRoomId : 0,
                onlyAudio ? LiveTalkingMode.Speech : LiveTalkingMode.Video, userSign, 0);
        }

        private void UnRegisterChatVideo()
        {
            // Does nothing to a room when none was entered, and clears the field so a second call
            // is a no-op.
            _rtcRoom?.Exit();
            _rtcRoom = null;
        }

        public void Dispose()
        {
            Logger.WriteLineInfo("Rtc client is disposing");
            if (_connectionKeeper != null)
            {
                _connectionKeeper.Offlined -= OnOfflined;
                _connectionKeeper.Stop();
                _connectionKeeper = null;
            }

            if (_clientLeaf != null)
            {
                _clientLeaf.Close();
                // After this line, every request method fails on the "!" dereference of the null
                // leaf.
                _clientLeaf = null;

                Logger.WriteLineInfo("Rtc client leaf is disposing");
            }
            UnRegisterChatVideo();

        }
    }
}
