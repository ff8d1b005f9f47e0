/*
 * Defines one parameter type per message kind, and each passes its receive and send prefixes from
 * MessageContentKey to the base constructor. Each also offers static methods that turn a prefixed
 * content string back into display text or parts. Text, live video and exam record content only
 * has a prefix stripped. Live talking content is split on colons, with status words remapped for
 * received calls and a translated talk time when present. System content is rebuilt from TEXT and
 * LOCALEKEY pieces, while image and audio parameters keep local paths in Content until their
 * setters swap in tokens.
 */
using System;
using System.Text;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// Content is stored as given, so AddKeyPrefix and AddSendTextPrefix on the base produce
    /// "TEXT:" or "SENDTEXT:" followed by it.
    /// </summary>
    public class TextMessageParameter : MessageBaseParameter
    {
        public TextMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.TextMessagePrefix, MessageContentKey.SendTextMessagePrefix) {}

        public static bool TryParseContent(string content, out string result)
        {
            return Parse(content, MessageContentKey.TextMessagePrefix, MessageContentKey.SendTextMessagePrefix, out result);
        }
    }
    /// <summary>
    /// Parsing here reads colon-separated parts instead of calling the base Parse: the second part
    /// is compared as the mode and the third is returned as the status.
    /// </summary>
    public class LiveTalkingMessageParameter : MessageBaseParameter
    {
        public LiveTalkingMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.LiveTalkingMessagePrefix, MessageContentKey.SendLiveTalkingMessagePrefix) { }
        public static bool TryParseContent(string content, out string result)
        {
            result = string.Empty;
            // The last occurrence is used and the match ignores case, so "talktime" in any casing
            // also selects the talk time branch.
            int index = content.LastIndexOf("TalkTime", StringComparison.CurrentCultureIgnoreCase);
            if (index == -1)
            {
               
                var splitText = content.Split(':');
                // Needs at least three colon-separated parts; a shorter content returns false.
                if (splitText.Length < 3)
                    return false;
                result = splitText[2];
                // Only content that starts with LIVETALKING: has its status remapped, so
                // "LIVETALKING:Speech:Rejected" gives "OtherRejected". SENDLIVETALKING: content,
                // and any status not listed, keeps the third part unchanged.
                if (content.StartsWith(MessageContentKey.LiveTalkingMessagePrefix))
                {
                    // Three different statuses, NoResponding, HasCancelled and AlreadyStarted, all
                    // collapse into OtherCancelled.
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
                    }
                }
                return true;
            }
            
            // Takes the text from the last "TalkTime" onward and splits it on spaces, then formats
            // the second token into the translated TalkTimeFormat string. For example,
            // "LIVETALKING:Speech TalkTime 01:00" gives "01:00". No status remapping happens on
            // this path.
            result = content.Substring(index);
            var resultArray = result.Split(' ');
            result = string.Format(TranslateHelper.Translate("TalkTimeFormat") , resultArray[1]) ;
            return true;
        }
        /// <summary>
        /// Returns true when the mode part equals the string form of LiveTalkingMode.Speech.
        /// Without "TalkTime", the mode is the second of at least three colon parts.
        /// </summary>
        public static bool TryParseIsSpeech(string content)
        {
            int index = content.LastIndexOf("TalkTime", StringComparison.CurrentCultureIgnoreCase);
            if (index == -1)
            {
                var splitText = content.Split(':');
                if (splitText.Length >= 3)
                    return splitText[1] == LiveTalkingMode.Speech.ToString();
                return false;
            }
            // index - 1 drops the character just before "TalkTime", and what remains must split
            // into exactly two colon parts. For example, "LIVETALKING:Speech TalkTime 01:00"
            // leaves "LIVETALKING:Speech", which gives true.
            var resultString = content.Substring(0, index-1);
            var resultArray = resultString.Split(':');
            return resultArray.Length == 2 && resultArray[1] == LiveTalkingMode.Speech.ToString();
        }
    }
    /// <summary>
    /// Uses the same parsing rules as LiveTalkingMessageParameter, but received content is
    /// recognised by the RTCLIVETALKING: prefix and sent content carries SENDRTCLIVETALKING:.
    /// </summary>
    public class RTCLiveTalkingMessageParameter : MessageBaseParameter
    {
        public RTCLiveTalkingMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.RTCLiveTalkingMessagePrefix, MessageContentKey.SendRTCLiveTalkingMessagePrefix) { }

        public static bool TryParseContent(string content, out string result)
        {
            result = string.Empty;
            int index = content.LastIndexOf("TalkTime", StringComparison.CurrentCultureIgnoreCase);
            if (index == -1)
            {
                var splitText = content.Split(':');
                if (splitText.Length < 3)
                    return false;
                result = splitText[2];
                // Only RTCLIVETALKING: content is remapped, so "RTCLIVETALKING:Speech:IsBusy"
                // gives "OtherIsBusy".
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
                    }
                }
                return true;
            }

            // Takes the same talk time path as the non-RTC class: the second space-separated token
            // after the last "TalkTime" fills the translated format.
            result = content.Substring(index);
            var resultArray = result.Split(' ');
            result = string.Format(TranslateHelper.Translate("TalkTimeFormat"), resultArray[1]);
            return true;
        }
        public static bool TryParseIsSpeech(string content)
        {
            int index = content.LastIndexOf("TalkTime", StringComparison.CurrentCultureIgnoreCase);
            if (index == -1)
            {
                var splitText = content.Split(':');
                if (splitText.Length >= 3)
                    return splitText[1] == LiveTalkingMode.Speech.ToString();
                return false;
            }
            // Reached only when "TalkTime" was found.
            var resultString = content.Substring(0, index - 1);
            var resultArray = resultString.Split(':');
            return resultArray.Length == 2 && resultArray[1] == LiveTalkingMode.Speech.ToString();
        }
    }

    public class LiveMessageParameter : MessageBaseParameter
    {
        public LiveMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.LiveVideoMessagePrefix, MessageContentKey.SendLiveVideoMessagePrefix) { }

        public static bool TryParseContent(string content, out string result)
        {
            // Strips LIVEVIDEO: or SENDLIVEVIDEO: and returns the rest unchanged.
            return Parse(content, MessageContentKey.LiveVideoMessagePrefix, MessageContentKey.SendLiveVideoMessagePrefix, out result);
        }
    }

    public class ExamRecordMessageParameter : MessageBaseParameter
    {
        /// <summary>
        /// Content joins the four fields with ';', so fields "1", "p", "o" and "t" give "1;p;o;t".
        /// A ';' inside a field is kept as is.
        /// </summary>
        public ExamRecordMessageParameter(string id, string chatTableId,string examRecordId, string patientName, string organizationName, string terminalName) : base(id, chatTableId, string.Concat(examRecordId, ";", patientName, ";", organizationName, ";", terminalName), MessageContentKey.ExamRecordMessagePrefix, MessageContentKey.SendExamRecordMessagePrefix) { }

        public static bool TryParseContent(string content, out string result)
        {
            // Only the prefix is removed; the result is still the whole ';'-joined string.
            return Parse(content, MessageContentKey.ExamRecordMessagePrefix, MessageContentKey.SendExamRecordMessagePrefix, out result);
        }
    }

    public class SystemMessageParameter : MessageBaseParameter
    {
        /// <param name="content">不需要加key本身會加，內容格式目前格式為"TEXT:123;LOCALEKEY:235;LOCALEKEY:777"</param>
        public SystemMessageParameter(string id, string chatTableId, string content) : base(id, chatTableId, content, MessageContentKey.SystemMessagePrefix, string.Empty) { }

        /// <summary>
        /// Only SYSTEM: content is accepted; there is no send-prefix branch here.
        /// </summary>
        public static bool TryParseContent(string content, out string result)
        {
            result = string.Empty;
            if (content.StartsWith(MessageContentKey.SystemMessagePrefix))
            {
                result = content.Substring(MessageContentKey.SystemMessagePrefix.Length);
                #region 操作語言類型
                var resultStringBuilder = new StringBuilder();
                // Each ';' piece is handled by its own prefix: TEXT: pieces are appended as they
                // are, LOCALEKEY: pieces are translated with a space before them, and any other
                // piece is dropped. For example, "SYSTEM:TEXT:A;LOCALEKEY:K" becomes "A", then a
                // space, then the translation of "K".
                var contentSplits = result.Split(';');
                foreach (var contentSplit in contentSplits)
                {
                    if (contentSplit.StartsWith(MessageContentKey.TextMessagePrefix))
                    {
                        resultStringBuilder.Append(contentSplit.Substring(MessageContentKey.TextMessagePrefix.Length));
                    }
                    if (contentSplit.StartsWith(MessageContentKey.LocaleKeyPrefix))
                    {
                        resultStringBuilder.Append(" ");
                        resultStringBuilder.Append(TranslateHelper.Translate(contentSplit.Substring(MessageContentKey.LocaleKeyPrefix.Length)));
                    }
                }
                result = resultStringBuilder.ToString();
                #endregion
                return true;
            }
            return false;
        }
    }

    public class ImageMessageParameter : MessageBaseParameter
    {
        public string RelativePreviewImagePath { get; }
        public string RelativeImagePath { get; }
        public string AbsolutePreviewImage { get; }
        public string AbsoluteImagePath { get; }
        public string PreviewImageToken { get; private set; }
        public string ImageToken { get; private set; }


        /// <summary>
        /// Content holds the two relative paths until SetImageToken replaces them with the two
        /// tokens. In both forms the preview part comes first, before the '|'.
        /// </summary>
        public ImageMessageParameter(string id, string chatTableId, string relativePreviewImagePath, string relativeImagePath, string absolutePreviewImage, string absoluteImagePath) :
            base(id, chatTableId, string.Concat(relativePreviewImagePath, "|", relativeImagePath), MessageContentKey.ImageMessagePrefix, MessageContentKey.SendImageMessagePrefix)
        {
            RelativePreviewImagePath = relativePreviewImagePath;
            RelativeImagePath = relativeImagePath;
            AbsolutePreviewImage = absolutePreviewImage;
            AbsoluteImagePath = absoluteImagePath;
        }

        /// <summary>
        /// Call this once the tokens are known: Content then becomes "previewToken|imageToken",
        /// while the path properties keep their constructor values.
        /// </summary>
        public void SetImageToken(string previewImageToken, string imageToken)
        {
            PreviewImageToken = previewImageToken;
            ImageToken = imageToken;
            Content = $"{PreviewImageToken}|{ImageToken}";
        }

        /// <summary>
        /// Reads SENDIMAGE: content. The out parameters list the image first although the content
        /// stores the preview part first, and Parse maps the two parts to the right outputs.
        /// </summary>
        public static bool TryParseSendContent(string messageContent, out string imagePath ,out string previewImagePath)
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
        /// Has the same shape as TryParseSendContent, for content marked SENDSELFIMAGE:.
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
        /// Requires the key at the start and exactly two '|' parts after it: "IMAGE:s/p_1|s/i_1"
        /// sets previewImagePath to "s/p_1" and imagePath to "s/i_1". With any other part count,
        /// both ref values stay as the caller set them and false is returned.
        /// </summary>
        static bool Parse(ref string imagePath, ref string previewImagePath , string key, string content)
        {
            if (content.StartsWith(key))
            {
                var splitImagePath = content.Substring(key.Length).Split('|');
                if (splitImagePath.Length == 2)
                {
                    previewImagePath = splitImagePath[0];
                    imagePath = splitImagePath[1];
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 在這邊取出的Content格式為"Storage Server顯示路径/ContentFileId_ImageToken|Storage Server顯示路径/ContentFileId_ImageToken"。
        /// </summary>
        /// <param name="messageContent">格式為"Storage Server顯示路径/ContentFileId_ImageToken|Storage Server顯示路径/ContentFileId_ImageToken"。</param>
        public static bool TryParseReceiveContent(string messageContent, out string imageToken, out string previewImageToken)
        {
            imageToken = string.Empty;
            previewImageToken = string.Empty;
            // Uses IMAGE:, the receive prefix, so SENDIMAGE: content returns false here.
            if (Parse(ref imageToken, ref previewImageToken, MessageContentKey.ImageMessagePrefix, messageContent))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ImageStorage\{chatTableId}\content.Downloaded_ImageToken，逡巡資料夾，尋找可用的路徑是否存在。
        /// </summary>
        public static string GetReceivedImagePath(string chatTableId, string imageToken)
        {
            // An empty token id, from a token without exactly one '/', skips the ChatStorage
            // lookup and returns an empty string.
            string tokenId = GetTokenIdFromToken(imageToken);
            return string.IsNullOrWhiteSpace(tokenId) 
                ? string.Empty 
                : ChatStorage.GetDownloadedDataPath(chatTableId, tokenId, DownloadDataType.Image);
        }
    }
    /// <summary>
    /// 自己或別人的聲音，結構為"聲音token|長度"
    /// </summary>
    public class AudioMessageParameter : MessageBaseParameter
    {
        public string AbsoluteAudioPath { get; }
        public string RelativeAudioPath { get; }
        public float DurationInSeconds { get; }
        public string AudioToken { get; private set; }
        /// <summary>
        /// Content starts as "relativePath|duration", with the float written by string
        /// interpolation, so 3 seconds gives "path|3".
        /// </summary>
        public AudioMessageParameter(string id, string chatTableId, string relativeAudioPath, float durationInSeconds, string absoluteAudioPath) : base(id, chatTableId, $"{relativeAudioPath}|{durationInSeconds}", MessageContentKey.AudioMessagePrefix, MessageContentKey.SendAudioMessagePrefix)
        {
            RelativeAudioPath = relativeAudioPath;
            DurationInSeconds = durationInSeconds;
            AbsoluteAudioPath = absoluteAudioPath;
        }
        /// <summary>
        /// 由於兩次Token是不同的，做如下改變ContentFileId_ImageToken ，用ContentFileId去ChatStorage尋找路徑。
        /// </summary>
        /// <param name="token">格式為 "Storage Server顯示路径/ContentFileId_ImageToken"</param>
        public static string GetReceivedAudioPath(string chatTableId, string token)
        {
            // Follows the same token id rule as GetReceivedImagePath, but looks up the Wav
            // download type.
            string tokenId = GetTokenIdFromToken(token);
            return string.IsNullOrWhiteSpace(tokenId)
                ? string.Empty
                : ChatStorage.GetDownloadedDataPath(chatTableId, tokenId, DownloadDataType.Wav);
        }

        /// <summary>
        /// Reads AUDIO: content; the duration defaults to 0 and stays 0 when parsing fails.
        /// </summary>
        public static bool TryParseReceiveContent(string content, out string audioToken , out int audioDurationInSeconds)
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
            // Same as TryParseReceiveContent, but for content marked SENDSELFAUDIO:.
            if (Parse(ref audioToken, ref audioDurationInSeconds, MessageContentKey.SendSelfAudioMessagePrefix, content))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the duration at 1 and raises any parsed value below 1 to 1, so "SENDAUDIO:p|0"
        /// yields 1. The receive and self-send variants have no such floor.
        /// </summary>
        public static bool TryParseMySendContent(string content, out string audioPath, out int audioDurationInSeconds)
        {
            audioPath = string.Empty;
            audioDurationInSeconds = 1;
            if (Parse(ref audioPath, ref audioDurationInSeconds, MessageContentKey.SendAudioMessagePrefix, content))
            {
                if (audioDurationInSeconds < 1)
                    audioDurationInSeconds = 1;
                return true;
            }
            return false;
        }


        /// <summary>
        /// The duration part must parse as an int, so a fractional text such as "2.5" fails
        /// int.TryParse and returns false. audioToken is written before that check, so on this
        /// failure the caller's out token already holds the first part.
        /// </summary>
        static bool Parse(ref string audioToken, ref int audioDurationInSeconds, string key, string content)
        {
            if (content.StartsWith(key))
            {
                var splitImagePath = content.Substring(key.Length).Split('|');
                if (splitImagePath.Length == 2)
                {
                    audioToken = splitImagePath[0];
                    if (int.TryParse(splitImagePath[1], out int result))
                    {
                        audioDurationInSeconds = result;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces Content with "token|duration" and keeps DurationInSeconds from the constructor.
        /// A prefix is added only by AddKeyPrefix or AddSendTextPrefix.
        /// </summary>
        public void SetAudioToken(string audioToken)
        {
            AudioToken = audioToken;
            Content = $"{AudioToken}|{DurationInSeconds}";
        }
    }

}
