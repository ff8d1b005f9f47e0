/*
 * Builds and reads the tagged text that carries chat message content. Each parameter subclass
 * gives MessageBaseParameter a receive tag and a send tag, and AddKeyPrefix or AddSendTextPrefix
 * puts one of them in front of the payload held in Content. The static TryParse methods go the
 * other way: they check which tag the text starts with, strip it, and split what is left on '|',
 * ';', ':' or a space. Image, audio and video parameters start with local relative paths as
 * Content, and their Set...Token methods swap in upload tokens, so the prefixed text depends on
 * whether a setter ran first. Received media tokens are turned into file ids and then into local
 * download paths through ChatStorage.
 */
using System;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Each tag ends with ':' and no tag is the leading part of another (for example
    /// "SENDSELFIMAGE:" does not start with "SENDIMAGE:", and "LIVEVIDEO:" does not start with
    /// "VIDEO:"), so a StartsWith check matches at most one tag; a new tag must keep this.
    /// </summary>
    internal class MessageContentKey
    {
        public const string TextMessagePrefix = "TEXT:";

        public const string ImageMessagePrefix = "IMAGE:";

        public const string SystemMessagePrefix = "SYSTEM:";

        /// <summary>
        /// In the shown code this tag appears only inside the ';' separated segments of a system
        /// message, where it marks a key to translate.
        /// </summary>
        public const string LocaleKeyPrefix = "LOCALEKEY:";

        public const string AudioMessagePrefix = "AUDIO:";

        public const string LiveVideoMessagePrefix = "LIVEVIDEO:";

        public const string ExamRecordMessagePrefix = "RECORD:";

        public const string LiveTalkingMessagePrefix = "LIVETALKING:";

        public const string RTCLiveTalkingMessagePrefix = "RTCLIVETALKING:";

        public const string SendTextMessagePrefix = "SENDTEXT:";

        public const string SendImageMessagePrefix = "SENDIMAGE:";

        public const string SendAudioMessagePrefix = "SENDAUDIO:";

        public const string SendLiveVideoMessagePrefix = "SENDLIVEVIDEO:";

        public const string SendExamRecordMessagePrefix = "SENDRECORD:";

        public const string SendLiveTalkingMessagePrefix = "SENDLIVETALKING:";

        public const string SendRTCLiveTalkingMessagePrefix = "SENDRTCLIVETALKING:";

        public const string SendSelfImageMessagePrefix = "SENDSELFIMAGE:";

        public const string SendSelfAudioMessagePrefix = "SENDSELFAUDIO:";

        public const string SendSelfVideoMessagePrefix = "SENDSELFVIDEO:";

        public const string VideoMessagePrefix = "VIDEO:";

        public const string SendVideoMessagePrefix = "SENDVIDEO:";
    }

    /// <summary>
    /// Key is the tag used on received text and SendMessagePrefix the tag used on sent text;
    /// Content is the payload without either tag and can be reassigned only by subclasses.
    /// </summary>
    public abstract class MessageBaseParameter : IMessageContentParameter, IIdContext
    {
        public string Key { get; }

        public string SendMessagePrefix { get; }

        public string Content { get; protected set; }

        public string ChatTableId { get; }

        /// <summary>
        /// <para>The unique id.</para>
        ///     It should be same as the other party.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Values are stored as given with no checks; a null content still concatenates as empty in
        /// AddKeyPrefix and AddSendTextPrefix.
        /// </summary>
        protected MessageBaseParameter(string id, string chatTableId, string content, string key, string sendMessagePrefix)
        {
            Id = id;
            ChatTableId = chatTableId;
            Content = content;
            Key = key;
            SendMessagePrefix = sendMessagePrefix;
        }

        /// <summary>
        /// For a TextMessageParameter with content "hi" this returns "TEXT:hi".
        /// </summary>
        public string AddKeyPrefix()
        {
            return Key + Content;
        }

        /// <summary>
        /// For the same text message this returns "SENDTEXT:hi"; a SystemMessageParameter has an
        /// empty send tag, so it returns the bare content.
        /// </summary>
        public string AddSendTextPrefix()
        {
            return SendMessagePrefix + Content;
        }

        /// <summary>
        /// The receive key is tried before the send prefix, and the first match wins. Example:
        /// "SENDTEXT:hi" fails "TEXT:", matches "SENDTEXT:" and gives "hi". When neither tag
        /// matches, result stays empty and the method returns false; a null text throws.
        /// </summary>
        protected static bool Parse(string text, string key, string prefixKey, out string result)
        {
            result = string.Empty;
            if (text.StartsWith(key))
            {
                result = text.Substring(key.Length);
                return true;
            }
            if (text.StartsWith(prefixKey))
            {
                result = text.Substring(prefixKey.Length);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 从Token获取FileId
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static string GetTokenIdFromToken(string token)
        {
            // Callers treat a null, empty or whitespace result as having no file id and return an
            // empty path.
            return TokenConvertHelper.GetFileTokenValue(token);
        }
    }

    public class TextMessageParameter : MessageBaseParameter
    {
        public TextMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.TextMessagePrefix, MessageContentKey.SendTextMessagePrefix)
        {

        }

        /// <summary>
        /// Accepts both the received form "TEXT:..." and the sent form "SENDTEXT:..."; the text
        /// after the tag is returned unchanged.
        /// </summary>
        public static bool TryParseContent(string content, out string result)
        {
            return Parse(content, MessageContentKey.TextMessagePrefix, MessageContentKey.SendTextMessagePrefix, out result);
        }
    }

    public class LiveTalkingMessageParameter : MessageBaseParameter
    {
        public LiveTalkingMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.LiveTalkingMessagePrefix, MessageContentKey.SendLiveTalkingMessagePrefix)
        {
        }

        /// <summary>
        /// Reads two layouts. Without "TalkTime" the text is split on ':' and the third part is a
        /// call status. With "TalkTime" the duration is formatted into the translated
        /// "TalkTimeFormat".
        /// </summary>
        public static bool TryParseContent(string content, out string result)
        {
            result = string.Empty;
            // The last occurrence is used, so any earlier "TalkTime" in the text is ignored.
            int last = content.LastIndexOf("TalkTime", StringComparison.InvariantCulture);
            if (last == -1)
            {

                // Without a duration the content must have at least three colon-separated parts;
                // a shorter content returns false. For example,
                // "LIVETALKING:Speech:Rejected" gives sp[2] = "Rejected".
                string[] sp = content.Split(':');
                if (sp.Length < 3)
                    return false;
                result = sp[2];
                // Statuses are renamed only on the received tag, so the local user sees them from
                // the other party's side; sent text keeps the raw status. Example:
                // "LIVETALKING:Speech:IsBusy" gives "OtherIsBusy", while
                // "SENDLIVETALKING:Speech:IsBusy" gives "IsBusy".
                if (content.StartsWith(MessageContentKey.LiveTalkingMessagePrefix))
                {
                    switch (result)
                    {
                        // NoResponding, HasCancelled and AlreadyStarted all become the same
                        // "OtherCancelled" result; unknown statuses pass through as they are.
                        case "NoResponding":
                            result = "OtherCancelled";
                            break;
                        case "Rejected":
                            result = "OtherRejected";
                            break;
                        case "IsBusy":
                            result = "OtherIsBusy";
                            break;
                        case "HasCancelled":
                            result = "OtherCancelled";
                            break;
                        case "AlreadyStarted":
                            result = "OtherCancelled";
                            break;
                        default:
                            break;
                    }
                }
                return true;
            }
            // The duration is the piece after the first space that follows "TalkTime". Example:
            // "...TalkTime 00:05" splits to ["TalkTime", "00:05"] and "00:05" fills the format.
            result = content.Substring(last);
            string[] sub = result.Split(' ');
            result = string.Format(TranslateHelper.Translate("TalkTimeFormat"), sub[1]);
            return true;


        }

        /// <summary>
        /// Returns true when the mode part, the second ':' separated part, equals the name of
        /// LiveTalkingMode.Speech.
        /// </summary>
        public static bool TryParseIsSpeech(string content)
        {
            int last = content.LastIndexOf("TalkTime", StringComparison.InvariantCulture);
            if (last == -1)
            {

                string[] sp = content.Split(':');
                if (sp.Length >= 3)
                {
                    // Without a duration, the layout must have at least three parts, as in
                    // "LIVETALKING:Speech:Rejected", where sp[1] is "Speech".
                    return sp[1] == LiveTalkingMode.Speech.ToString();
                }
                return false;
            }
            // Cuts off "TalkTime" together with the one character just before it, then expects
            // exactly tag and mode. Example: "LIVETALKING:Speech TalkTime 00:05" leaves
            // "LIVETALKING:Speech", which splits into two parts with "Speech" second.
            string[] sub = content.Substring(0, last - 1).Split(':');
            if (sub.Length == 2)
            {
                return sub[1] == LiveTalkingMode.Speech.ToString();
            }
            return false;
        }
    }

    public class RTCLiveTalkingMessageParameter : MessageBaseParameter
    {
        public RTCLiveTalkingMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.RTCLiveTalkingMessagePrefix, MessageContentKey.SendRTCLiveTalkingMessagePrefix)
        {
        }

        /// <summary>
        /// Follows the same rules as LiveTalkingMessageParameter.TryParseContent, but with the RTC
        /// tags.
        /// </summary>
        public static bool TryParseContent(string content, out string result)
        {
            result = string.Empty;
            int last = content.LastIndexOf("TalkTime", StringComparison.InvariantCulture);
            if (last == -1)
            {

                // This has the same three-part requirement as the non-RTC parser.
                string[] sp = content.Split(':');
                if (sp.Length < 3)
                    return false;
                result = sp[2];
                // Only the received RTC tag triggers the "Other..." renaming;
                // "SENDRTCLIVETALKING:" text keeps the raw status.
                if (content.StartsWith(MessageContentKey.RTCLiveTalkingMessagePrefix))
                {
                    switch (result)
                    {
                        case "NoResponding":
                            result = "OtherCancelled";
                            break;
                        case "Rejected":
                            result = "OtherRejected";
                            break;
                        case "IsBusy":
                            result = "OtherIsBusy";
                            break;
                        case "HasCancelled":
                            result = "OtherCancelled";
                            break;
                        case "AlreadyStarted":
                            result = "OtherCancelled";
                            break;
                        default:
                            break;
                    }
                }
                return true;
            }
            result = content.Substring(last);
            string[] sub = result.Split(' ');
            result = string.Format(TranslateHelper.Translate("TalkTimeFormat"), sub[1]);
            return true;
        }

        /// <summary>
        /// Uses the same mode check as the non-RTC version, including dropping the character before
        /// "TalkTime".
        /// </summary>
        public static bool TryParseIsSpeech(string content)
        {
            int last = content.LastIndexOf("TalkTime", StringComparison.InvariantCulture);
            if (last == -1)
            {
                string[] sp = content.Split(':');
                if (sp.Length >= 3)
                {
                    return sp[1] == LiveTalkingMode.Speech.ToString();
                }
                return false;
            }
            string[] sub = content.Substring(0, last - 1).Split(':');
            if (sub.Length == 2)
            {
                return sub[1] == LiveTalkingMode.Speech.ToString();
            }
            return false;
        }
    }

    public class LiveMessageParameter : MessageBaseParameter
    {
        public LiveMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.LiveVideoMessagePrefix, MessageContentKey.SendLiveVideoMessagePrefix)
        {
        }

        public static bool TryParseContent(string content, out string result)
        {
            // Accepts either "LIVEVIDEO:" or "SENDLIVEVIDEO:" and returns the payload without
            // splitting it.
            return Parse(content, MessageContentKey.LiveVideoMessagePrefix, MessageContentKey.SendLiveVideoMessagePrefix, out result);
        }
    }

    /// <summary>
    /// 病历分享消息
    /// </summary>
    public class ExamRecordMessageParameter : MessageBaseParameter
    {

        /// <summary>
        /// 病历分享消息参数
        /// </summary>
        public ExamRecordMessageParameter(string id, string chatTableId, string examRecordId, string patientName, string organizationName, string terminalName) : base(id, chatTableId, examRecordId + ';' + patientName + ';' + organizationName + ';' + terminalName, MessageContentKey.ExamRecordMessagePrefix, MessageContentKey.SendExamRecordMessagePrefix)
        {
        }

        /// <summary>
        /// The payload comes back still joined as id;patient;organization;terminal, so a ';' inside
        /// any field would shift the later fields when a caller splits it.
        /// </summary>
        public static bool TryParseContent(string content, out string result)
        {
            return Parse(content, MessageContentKey.ExamRecordMessagePrefix, MessageContentKey.SendExamRecordMessagePrefix, out result);
        }
    }

    public class SystemMessageParameter : MessageBaseParameter
    {
        /// <summary>
        /// The send tag is empty, so there is no sent form to parse; TryParseContent recognises
        /// only "SYSTEM:".
        /// </summary>
        public SystemMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.SystemMessagePrefix, string.Empty)
        {

        }

        /// <summary>
        /// The payload is a ';' separated list. "TEXT:" segments are appended as they are,
        /// "LOCALEKEY:" segments are translated and appended after a space, and any other segment
        /// is dropped. Example: "SYSTEM:TEXT:User1;LOCALEKEY:SomeKey" gives "User1" + " " +
        /// Translate("SomeKey").
        /// </summary>
        public static bool TryParseContent(string content, out string result)
        {
            result = string.Empty;
            if (content.StartsWith(MessageContentKey.SystemMessagePrefix))
            {
                result = content.Substring(MessageContentKey.SystemMessagePrefix.Length);
                var stringBuilder = new System.Text.StringBuilder();
                var list = result.Split(';');
                foreach (var item in list)
                {
                    // These are two separate ifs, not else-if, but because of the tag rule a
                    // segment can start with at most one of the two tags.
                    if (item.StartsWith(MessageContentKey.TextMessagePrefix))
                    {
                        stringBuilder.Append(item.Substring(MessageContentKey.TextMessagePrefix.Length));
                    }
                    if (item.StartsWith(MessageContentKey.LocaleKeyPrefix))
                    {
                        stringBuilder.Append(" ");
                        stringBuilder.Append(TranslateHelper.Translate(item.Substring(MessageContentKey.LocaleKeyPrefix.Length)));
                    }
                }
                result = stringBuilder.ToString();
                return true;
            }
            return false;
        }
    }

    public class ImageMessageParameter : MessageBaseParameter
    {
        /// <summary>
        /// 缩略图的相对URL. "image/thumb/201710/08/0e6553b9-c8bd-47bf-abb6-1083d704ce46.jpg"
        /// </summary>
        public string RelativePreviewImagePath { get; }

        public string RelativeImagePath { get; }

        /// <summary>
        /// Local Absolute path of preview image file.
        /// </summary>
        public string AbsolutePreviewImage { get; }

        /// <summary>
        /// Local Absolute path of image file.
        /// </summary>
        public string AbsoluteImagePath { get; }

        /// <summary>
        /// 发送失败之后会进行文件Token上传，此时这里会赋值，用于重发
        /// </summary>
        public string PreviewImageToken { get; private set; }

        /// <summary>
        /// 发送失败之后会进行文件Token上传，此时这里会赋值，用于重发
        /// </summary>
        public string ImageToken { get; private set; }

        /// <summary>
        /// Content stores the preview path first and the full image path second, joined by '|'; the
        /// Parse helper below depends on this order.
        /// </summary>
        public ImageMessageParameter(string id, string chatTableId, string relativePreviewImagePath, string relativeImagePath, string absolutePreviewImage, string absoluteImagePath) : base(id, chatTableId, relativePreviewImagePath + "|" + relativeImagePath, MessageContentKey.ImageMessagePrefix, MessageContentKey.SendImageMessagePrefix)
        {
            RelativePreviewImagePath = relativePreviewImagePath;
            RelativeImagePath = relativeImagePath;
            AbsolutePreviewImage = absolutePreviewImage;
            AbsoluteImagePath = absoluteImagePath;
        }

        /// <summary>
        /// Replaces the path-based Content with tokens in the same preview|image order, so after
        /// this call AddKeyPrefix and AddSendTextPrefix carry tokens instead of paths.
        /// </summary>
        public void SetImageToken(string previewImageToken, string imageToken)
        {
            PreviewImageToken = previewImageToken;
            ImageToken = imageToken;
            Content = PreviewImageToken + "|" + ImageToken;
        }

        /// <summary>
        /// The out parameters are listed image first, but the text holds preview first; the Parse
        /// helper maps s[0] to the preview and s[1] to the image.
        /// </summary>
        public static bool TryParseSendContent(string messageContent, out string imagePath, out string previewImagePath)
        {
            imagePath = string.Empty;
            previewImagePath = string.Empty;
            if (Parse(ref imagePath, ref previewImagePath, MessageContentKey.SendImageMessagePrefix, messageContent))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads only the "SENDSELFIMAGE:" form, which uses the same preview|image layout.
        /// </summary>
        public static bool TryParseSelfSendContent(string messageContent, out string imageToken, out string previewImageToken)
        {
            imageToken = string.Empty;
            previewImageToken = string.Empty;
            if (Parse(ref imageToken, ref previewImageToken, MessageContentKey.SendSelfImageMessagePrefix, messageContent))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 解析消息内容
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="previewImagePath"></param>
        /// <param name="key"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private static bool Parse(ref string imagePath, ref string previewImagePath, string key, string content)
        {
            // Succeeds only when the text after the tag splits into exactly two pieces; a '|'
            // inside a path or token gives more pieces and returns false. On failure both refs
            // keep the empty values the callers set beforehand.
            if (content.StartsWith(key))
            {
                string[] s = content.Substring(key.Length).Split('|');
                if (s.Length == 2)
                {
                    previewImagePath = s[0];
                    imagePath = s[1];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 解析接收端消息内容
        /// </summary>
        /// <param name="messageContent"></param>
        /// <param name="imageToken"></param>
        /// <param name="previewImageToken"></param>
        /// <returns></returns>
        public static bool TryParseReceiveContent(string messageContent, out string imageToken, out string previewImageToken)
        {
            imageToken = string.Empty;
            previewImageToken = string.Empty;
            // Received images use the plain "IMAGE:" tag and carry preview|image tokens.
            if (Parse(ref imageToken, ref previewImageToken, MessageContentKey.ImageMessagePrefix, messageContent))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取保存在接收端的图片路径（处可以根据路径全名判断接收端图片是否已经下载）
        /// </summary>
        /// <param name="chatTableId"></param>
        /// <param name="imageToken"></param>
        /// <returns></returns>
        public static string GetReceivedImagePath(string chatTableId, string imageToken)
        {
            // The token is turned into a file id, and the path is built under the chat's download
            // folder with the Image type; the path is returned whether or not the file exists yet.
            string fileId = GetTokenIdFromToken(imageToken);
            if (!string.IsNullOrWhiteSpace(fileId))
            {
                return ChatStorage.GetDownloadedDataPath(chatTableId, fileId, DownloadDataType.Image);
            }
            return string.Empty;
        }


    }

    public class AudioMessageParameter : MessageBaseParameter
    {
        public string AbsoluteAudioPath { get; }

        public string RelativeAudioPath { get; }

        /// <summary>
        /// 音频时长。单位秒
        /// </summary>
        public float DurationInSeconds { get; }

        /// <summary>
        /// 发送失败之后会进行文件Token上传，此时这里会赋值，用于重发
        /// </summary>
        public string AudioToken { get; private set; }

        /// <summary>
        /// The duration is written with its default string form, so a fractional value such as 2.5
        /// appears as "2.5" in Content.
        /// </summary>
        public AudioMessageParameter(string id, string chatTableId, string relativeAudioPath, float durationInSeconds, string absoluteAudioPath) : base(id, chatTableId, $"{relativeAudioPath}|{durationInSeconds}", MessageContentKey.AudioMessagePrefix, MessageContentKey.SendAudioMessagePrefix)
        {
            RelativeAudioPath = relativeAudioPath;
            DurationInSeconds = durationInSeconds;
            AbsoluteAudioPath = absoluteAudioPath;
        }

        /// <summary>
        /// 获取保存在接收端的音频路径（处可以根据路径全名判断接收端音频是否已经下载）
        /// </summary>
        /// <param name="chatTableId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static string GetReceivedAudioPath(string chatTableId, string token)
        {
            // Uses the same token-to-file-id mapping as images, but with the Wav download type.
            string fileId = GetTokenIdFromToken(token);
            if (!string.IsNullOrWhiteSpace(fileId))
            {
                return ChatStorage.GetDownloadedDataPath(chatTableId, fileId, DownloadDataType.Wav);
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads "AUDIO:token|seconds"; on success audioToken and a whole-number duration come
        /// back, and on failure the duration is left at 0.
        /// </summary>
        public static bool TryParseReceiveContent(string content, out string audioToken, out int audioDurationInSeconds)
        {
            audioToken = string.Empty;
            audioDurationInSeconds = 0;
            if (Parse(ref audioToken, ref audioDurationInSeconds, MessageContentKey.AudioMessagePrefix, content))
            {
                return true;
            }
            return false;
        }

        public static bool TryParseSelfSendContent(string content, out string audioToken, out int audioDurationInSeconds)
        {
            audioToken = string.Empty;
            audioDurationInSeconds = 0;
            if (Parse(ref audioToken, ref audioDurationInSeconds, MessageContentKey.SendSelfAudioMessagePrefix, content))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other two readers, this one starts the duration at 1 and raises any parsed
        /// value below 1 to 1. Example: "SENDAUDIO:a.wav|0" or "SENDAUDIO:a.wav|-3" both give 1.
        /// </summary>
        public static bool TryParseMySendContent(string content, out string audioPath, out int audioDurationInSeconds)
        {
            audioPath = string.Empty;
            audioDurationInSeconds = 1;
            if (Parse(ref audioPath, ref audioDurationInSeconds, MessageContentKey.SendAudioMessagePrefix, content))
            {
                if (audioDurationInSeconds < 1) audioDurationInSeconds = 1;
                return true;
            }
            return false;
        }


        /// <summary>
        /// 解析消息内容
        /// </summary>
        /// <param name="audioToken"></param>
        /// <param name="audioDurationInSeconds"></param>
        /// <param name="key"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private static bool Parse(ref string audioToken, ref int audioDurationInSeconds, string key, string content)
        {
            // Needs exactly two '|' pieces, and the second must parse as an int: "x|3" succeeds,
            // while "x|2.5" returns false. audioToken is assigned before the number is parsed, so
            // a failed number still leaves the first piece in the out value.
            if (content.StartsWith(key))
            {
                string[] s = content.Substring(key.Length).Split('|');
                if (s.Length == 2)
                {
                    audioToken = s[0];
                    if (int.TryParse(s[1], out int result))
                    {
                        audioDurationInSeconds = result;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the stored duration and replaces only the first piece, so Content becomes
        /// token|duration.
        /// </summary>
        public void SetAudioToken(string audioToken)
        {
            AudioToken = audioToken;
            Content = $"{AudioToken}|{DurationInSeconds}";
        }
    }

    public class VideoMessageParameter : MessageBaseParameter
    {
        public string RelativeVideoPath { get; }

        /// <summary>
        /// Local Absolute path of video file.
        /// </summary>
        public string AbsoluteVideoPath { get; }

        public byte[] OriginalBuffer { get; set; }

        public byte[] FirstFrameImage { get; set; }

        /// <summary>
        /// 发送失败之后会进行文件Token上传，此时这里会赋值，用于重发
        /// </summary>
        public string VideoToken { get; private set; }

        /// <summary>
        /// A null relative path becomes an empty Content, so the prefix methods never concatenate
        /// null here.
        /// </summary>
        public VideoMessageParameter(string id, string chatTableId, string relativeVideoPath, string absoluteVideoPath) : base(id, chatTableId, relativeVideoPath ?? "", MessageContentKey.VideoMessagePrefix, MessageContentKey.SendVideoMessagePrefix)
        {
            RelativeVideoPath = relativeVideoPath;
            AbsoluteVideoPath = absoluteVideoPath;
        }


        /// <summary>
        /// A null token likewise becomes an empty Content; the video payload is a single value,
        /// with no preview piece.
        /// </summary>
        public void SetVideoToken(string videoToken)
        {
            VideoToken = videoToken;
            Content = (VideoToken ?? "");
        }

        /// <summary>
        /// Reads the sent form "SENDVIDEO:" and returns the first '|' piece as the local video
        /// path.
        /// </summary>
        public static bool TryParseSendContent(string messageContent, out string videoPath)
        {
            videoPath = string.Empty;
            if (Parse(ref videoPath, MessageContentKey.SendVideoMessagePrefix, messageContent))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first piece is read, so previewVideoToken always comes back empty.
        /// </summary>
        public static bool TryParseSelfSendContent(string messageContent, out string videoToken, out string previewVideoToken)
        {
            videoToken = string.Empty;
            previewVideoToken = string.Empty;
            if (Parse(ref videoToken, MessageContentKey.SendSelfVideoMessagePrefix, messageContent))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Unlike the image and audio helpers, this one does not check the piece count; it takes
        /// whatever comes before the first '|'. Example: "VIDEO:tok|x" gives "tok", and "VIDEO:"
        /// gives an empty string with a result of true.
        /// </summary>
        private static bool Parse(ref string videoPath, string key, string content)
        {
            if (content.StartsWith(key))
            {
                string[] s = content.Substring(key.Length).Split('|');
                videoPath = s[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Received video uses the plain "VIDEO:" tag.
        /// </summary>
        public static bool TryParseReceiveContent(string messageContent, out string videoToken)
        {
            videoToken = string.Empty;
            if (Parse(ref videoToken, MessageContentKey.VideoMessagePrefix, messageContent))
            {
                return true;
            }
            return false;
        }

        public static string GetReceivedVideoPath(string chatTableId, string videoToken)
        {
            string fileId = GetTokenIdFromToken(videoToken);
            if (!string.IsNullOrWhiteSpace(fileId))
            {
                // Same lookup as images and audio, but with the mp4 download type; an empty path
                // means the token gave no file id.
                return ChatStorage.GetDownloadedDataPath(chatTableId, fileId, DownloadDataType.mp4);
            }
            return string.Empty;
        }
    }
}
