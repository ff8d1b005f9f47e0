/*
 * Defines the string prefixes that mark each message kind at the start of a content string. One
 * set marks received content and a SEND-prefixed set marks outgoing content. The parameter classes
 * pair one of each when they are built and test content against them when parsing.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    class MessageContentKey
    {
        public const string TextMessagePrefix = "TEXT:";
        public const string ImageMessagePrefix = "IMAGE:";
        public const string SystemMessagePrefix = "SYSTEM:";
        public const string LocaleKeyPrefix = "LOCALEKEY:";
        public const string AudioMessagePrefix = "AUDIO:";
        public const string LiveVideoMessagePrefix = "LIVEVIDEO:";
        public const string ExamRecordMessagePrefix = "RECORD:";
        public const string LiveTalkingMessagePrefix = "LIVETALKING:";
        public const string RTCLiveTalkingMessagePrefix = "RTCLIVETALKING:";

        /// <summary>
        /// None of the receive prefixes above begins with "SEND", so a StartsWith test for a
        /// receive prefix never matches content that carries its send counterpart.
        /// </summary>
        public const string SendTextMessagePrefix = "SENDTEXT:";
        public const string SendImageMessagePrefix = "SENDIMAGE:";
        public const string SendAudioMessagePrefix = "SENDAUDIO:";
        public const string SendLiveVideoMessagePrefix = "SENDLIVEVIDEO:";
        public const string SendExamRecordMessagePrefix = "SENDRECORD:";
        public const string SendLiveTalkingMessagePrefix = "SENDLIVETALKING:";
        public const string SendRTCLiveTalkingMessagePrefix = "SENDRTCLIVETALKING:";

        /// <summary>
        /// Matched by the TryParseSelfSendContent methods of the image and audio parameters; no
        /// constructor here takes them as a prefix.
        /// </summary>
        public const string SendSelfImageMessagePrefix = "SENDSELFIMAGE:";
        public const string SendSelfAudioMessagePrefix = "SENDSELFAUDIO:";
    }
}
