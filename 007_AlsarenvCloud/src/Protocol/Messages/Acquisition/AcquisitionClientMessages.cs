/*
 * Declares the live-video request and reply messages the client exchanges: entering terminal live
 * and multi live, leaving it, asking which live protocol to use, getting a room sign, and getting
 * terminal or test URLs. Each class is a property bag. Its MessageClass attribute names a
 * LiveVideoTagId for the whole message, and each MessageMember or MessageListMember names the tag
 * for one property. Requests derive from ClientRequestMessage and replies from DictionaryMessage.
 * Every class has a static Convert that turns a received Message into that type through
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Acquisition
{
    /// <summary>
    /// Reply: enter terminal live.
    /// </summary>
    [MessageClass(LiveVideoTagId.EnterTerminalLiveResult)]
    public class EnterTerminalLiveResult : DictionaryMessage
    {
        /// <summary>
        /// State and TerminalLiveStatus are both LiveStates values but sit under different tags, so
        /// the reply carries them as two separate values.
        /// </summary>
        [MessageMember(LiveVideoTagId.State)]
        public LiveStates State { get; set; }

        /// <summary>
        /// IsMergeChannel is a separate flag beside two parallel groups, terminal and camera. Each
        /// group has its own URL string, an enabled flag, and an int width and height.
        /// </summary>
        [MessageMember(LiveVideoTagId.IsMergeChannel)]
        public bool IsMergeChannel { get; set; }

        [MessageMember(LiveVideoTagId.TerminalUrl)]
        public string TerminalUrl { get; set; }

        [MessageMember(LiveVideoTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled { get; set; }

        [MessageMember(LiveVideoTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }

        [MessageMember(LiveVideoTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }

        [MessageMember(LiveVideoTagId.CameraUrl)]
        public string CameraUrl { get; set; }

        [MessageMember(LiveVideoTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled { get; set; }

        [MessageMember(LiveVideoTagId.CameraWidth)]
        public int CameraWidth { get; set; }

        [MessageMember(LiveVideoTagId.CameraHeight)]
        public int CameraHeight { get; set; }

        /// <summary>
        /// LiveProtocol and TerminalIntegerRoomId use the same tags and types as the members of
        /// those names in EnterTerminalMultiLiveResult.
        /// </summary>
        [MessageMember(LiveVideoTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(LiveVideoTagId.TerminalIntegerRoomId)]
        public int TerminalIntegerRoomId { get; set; }

        [MessageMember(LiveVideoTagId.TerminalLiveStatus)]
        public LiveStates TerminalLiveStatus { get; set; }

        /// <summary>
        /// This is a typed wrapper. It passes the incoming Message to
        /// DictionaryMessage.ConvertToMessage with this class as the type argument and returns that
        /// result unchanged. Every Convert in this file follows the same one-line pattern.
        /// </summary>
        public static EnterTerminalLiveResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<EnterTerminalLiveResult>(message);
        }
    }

    /// <summary>
    /// enter terminal multi live requset.
    /// </summary>
    [MessageClass(LiveVideoTagId.EnterTerminalMultiLiveRequset)]
    public class EnterTerminalMultiLiveRequset : ClientRequestMessage
    {
        /// <summary>
        /// The first four members have the same tags and types as those in
        /// GetTerminalLiveUrlsRequest, so both requests name the user, terminal, login source and
        /// feature source the same way.
        /// </summary>
        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(LiveVideoTagId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(LiveVideoTagId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(LiveVideoTagId.MessageId)]
        public string MessageId { get; set; }

        [MessageMember(LiveVideoTagId.ChatTableId)]
        public string ChatTableId { get; set; }

        [MessageMember(LiveVideoTagId.UserName)]
        public string UserName { get; set; }

        [MessageMember(LiveVideoTagId.IsTeacher)]
        public bool IsTeacher { get; set; }

        /// <summary>
        /// IsManuallyFromRetry is a bool, so a request built without setting it holds false.
        /// </summary>
        [MessageMember(LiveVideoTagId.IsManuallyFromRetry)]
        public bool IsManuallyFromRetry { get; set; }

        public static EnterTerminalMultiLiveRequset Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<EnterTerminalMultiLiveRequset>(message);
        }
    }

    /// <summary>
    /// Reply: enter terminal multi live.
    /// </summary>
    [MessageClass(LiveVideoTagId.EnterTerminalMultiLiveResult)]
    public class EnterTerminalMultiLiveResult : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.State)]
        public LiveStates State { get; set; }

        /// <summary>
        /// MessageListMember pairs the list tag Channels with the item tag LiveChannelInfoMessage.
        /// The element type is the LiveChannelInfoMessage class from the Live messages namespace,
        /// not a class declared in this file.
        /// </summary>
        [MessageListMember(LiveVideoTagId.Channels, LiveVideoTagId.LiveChannelInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.LiveChannelInfoMessage> Channels { get; set; }

        /// <summary>
        /// PullDataMode is a LiveDataMode value beside the channel list. The single-channel reply
        /// has no member of this kind.
        /// </summary>
        [MessageMember(LiveVideoTagId.PullDataMode)]
        public LiveDataMode PullDataMode { get; set; }

        [MessageMember(LiveVideoTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(LiveVideoTagId.TerminalIntegerRoomId)]
        public int TerminalIntegerRoomId { get; set; }

        [MessageMember(LiveVideoTagId.TerminalLiveStatus)]
        public LiveStates TerminalLiveStatus { get; set; }

        public static EnterTerminalMultiLiveResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<EnterTerminalMultiLiveResult>(message);
        }
    }

    /// <summary>
    /// Request: exit terminal live.
    /// </summary>
    [MessageClass(LiveVideoTagId.ExitTerminalLiveRequest)]
    public class ExitTerminalLiveRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request names the caller under VisitorId and its source under the LoginSource tag,
        /// whereas the enter requests use UserId and the Source tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.VisitorId)]
        public string VisitorId { get; set; }

        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(LiveVideoTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        public static ExitTerminalLiveRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExitTerminalLiveRequest>(message);
        }
    }

    /// <summary>
    /// get live protocol request1.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetLiveProtocolRequest1)]
    public class GetLiveProtocolRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// Carries the account id and a version, both as plain strings.
        /// </summary>
        [MessageMember(LiveVideoTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(LiveVideoTagId.Version)]
        public string Version { get; set; }

        public static GetLiveProtocolRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveProtocolRequest1>(message);
        }
    }

    /// <summary>
    /// Reply: get live protocol.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetLiveProtocolResult)]
    public class GetLiveProtocolResult : DictionaryMessage
    {
        /// <summary>
        /// The reply holds one LiveProtocol value, the same enum type and tag that both enter
        /// results use.
        /// </summary>
        [MessageMember(LiveVideoTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        public static GetLiveProtocolResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveProtocolResult>(message);
        }
    }

    /// <summary>
    /// Request: get live room sign.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetLiveRoomSignRequest)]
    public class GetLiveRoomSignRequest : ClientRequestMessage
    {
        /// <summary>
        /// The room id goes out as a string, while GetLiveRoomSignResult returns an int
        /// IntegerRoomId beside an int AppId and the UserSign string.
        /// </summary>
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        public static GetLiveRoomSignRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveRoomSignRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get live room sign.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetLiveRoomSignResult)]
    public class GetLiveRoomSignResult : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        [MessageMember(LiveVideoTagId.AppId)]
        public int AppId { get; set; }

        [MessageMember(LiveVideoTagId.UserSign)]
        public string UserSign { get; set; }

        public static GetLiveRoomSignResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveRoomSignResult>(message);
        }
    }

    /// <summary>
    /// Request: get terminal live urls.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTerminalLiveUrlsRequest)]
    public class GetTerminalLiveUrlsRequest : ClientRequestMessage
    {
        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(LiveVideoTagId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(LiveVideoTagId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        public static GetTerminalLiveUrlsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTerminalLiveUrlsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get terminal live urls.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTerminalLiveUrlsResult)]
    public class GetTerminalLiveUrlsResult : DictionaryMessage
    {
        /// <summary>
        /// HttpUrl is the only member of this reply, a single string rather than a list of URLs.
        /// </summary>
        [MessageMember(LiveVideoTagId.HttpUrl)]
        public string HttpUrl { get; set; }

        public static GetTerminalLiveUrlsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTerminalLiveUrlsResult>(message);
        }
    }

    /// <summary>
    /// Request: get test live url.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTestLiveUrlRequest)]
    public class GetTestLiveUrlRequest : ClientRequestMessage
    {
        /// <summary>
        /// The test request is keyed by TerminalName, not by the TerminalId tag the other terminal
        /// requests use.
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalName)]
        public string TerminalName { get; set; }

        public static GetTestLiveUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTestLiveUrlRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get test live url.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTestLiveUrlResult)]
    public class GetTestLiveUrlResult : DictionaryMessage
    {
        /// <summary>
        /// The test reply gives two separate URL strings, one under UpLoadUrl and one under
        /// PullLiveUrl.
        /// </summary>
        [MessageMember(LiveVideoTagId.UpLoadUrl)]
        public string UpLoadUrl { get; set; }

        [MessageMember(LiveVideoTagId.PullLiveUrl)]
        public string PullLiveUrl { get; set; }

        public static GetTestLiveUrlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTestLiveUrlResult>(message);
        }
    }
}
