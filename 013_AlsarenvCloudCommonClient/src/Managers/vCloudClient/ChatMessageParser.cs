/*
 * Turns a received chat notification into a typed chat message by dispatching on the type prefix
 * at the start of its content, such as TEXT: or AUDIO:. ParseOtherMessage and ParsesSelfMessage
 * find the one parser whose key the content starts with, then call its other-sender or self
 * variant. Each parser copies the id, table id, sender id and time from the notification, strips
 * its prefix and builds the payload fields. Self variants first rewrite the prefix into a SEND
 * form, keep that rewritten string as the raw content and pass true as the final flag. The parsers
 * hold no state, so the constructor builds one of each and every call reuses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community.RTCLiveTalking;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    // 負責聊天訊息格式<格式:發送者(content):格式,send/receive:格式,>在解析完後的格式跟內容的轉換
    internal class ChatMessageParser
    {
        /// <summary>
        /// Contract for one content type: both methods receive a notification whose content already
        /// starts with the key this parser is registered under, which is what lets the subclasses
        /// cut the prefix off by its length without checking it.
        /// </summary>
        private abstract class MessageParserBase
        {
            public abstract IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification);


            /// <summary>
            /// Self variant; every subclass except the system parser rewrites the prefix here and
            /// passes true as the message's final flag.
            /// </summary>
            public abstract IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification);
        }

        /// <summary>
        /// Plain text: the body after the prefix is kept whole, including any colons or pipes it
        /// contains.
        /// </summary>
        private class TextMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var rawContent = notification.Content;
                // ToLocalTime leaves Local values unchanged and treats Unspecified ones as UTC.
                var time = notification.Time.ToLocalTime();
                // E.g. "TEXT:hi" gives content "hi"; an empty body "TEXT:" gives an empty string
                // rather than an error.
                var content = rawContent.Substring("TEXT:".Length);
                return new TextMessage(id, tableId, senderId, rawContent, content, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                // Rewrites the type word so the stored raw content reads as a sent message, e.g.
                // "TEXT:hi" becomes "SENDTEXT:hi"; the Substring below must use the new prefix
                // length (9), not the original 5.
                var rawContent =notification.Content.Replace("TEXT:", "SENDTEXT:");
                var time = notification.Time.ToLocalTime();
                var content = rawContent.Substring("SENDTEXT:".Length);
                return new TextMessage(id, tableId, senderId, rawContent, content, time, true);
            }
        }

        /// <summary>
        /// Audio payload is a path and a length joined by a single pipe.
        /// </summary>
        private class AudioMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var rawContent = notification.Content;
                var time = notification.Time.ToLocalTime();
                // E.g. "AUDIO:a.mp3|12" becomes "a.mp3|12" and then ["a.mp3", "12"], so path is
                // a.mp3 and length stays the string "12".
                var data = rawContent.Substring("AUDIO:".Length).Split('|');
                // Exactly two parts are required: a missing pipe gives one part and an extra pipe
                // gives three, and both throw InvalidDataException quoting the raw content.
                if (data.Length != 2) throw new InvalidDataException($"Wrong AudioMessage format:'{rawContent}'");
                var path = data[0];
                var length = data[1];
                return new AudioMessage(id, tableId, senderId, rawContent, path, length, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                // The self form uses the SENDSELFAUDIO: prefix (14 characters), which the
                // Substring below must match; the exception message therefore shows the rewritten
                // text.
                var rawContent = notification.Content.Replace("AUDIO:", "SENDSELFAUDIO:");
                var time = notification.Time.ToLocalTime();
                var data = rawContent.Substring("SENDSELFAUDIO:".Length).Split('|');
                if (data.Length != 2) throw new InvalidDataException($"Wrong AudioMessage format:'{rawContent}'");
                var path = data[0];
                var length = data[1];
                return new AudioMessage(id, tableId, senderId, rawContent, path, length, time, true);
            }
        }

        /// <summary>
        /// Same two-part layout as audio, with the second part taken as a description.
        /// </summary>
        private class ImageMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var rawContent = notification.Content;
                var time = notification.Time.ToLocalTime();
                // E.g. "IMAGE:p.png|cat" yields path p.png and description cat; a description
                // containing a pipe splits into three parts and is rejected by the check below.
                var data = rawContent.Substring("IMAGE:".Length).Split('|');
                if (data.Length != 2) throw new InvalidDataException($"Wrong ImageMessage formst:'{rawContent}'");
                var path = data[0];
                var description = data[1];
                return new ImageMessage(id, tableId, senderId, rawContent, path, description, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                // The prefix becomes SENDSELFIMAGE:, whose length drives the Substring that
                // follows.
                var rawContent = notification.Content.Replace("IMAGE:", "SENDSELFIMAGE:");
                var time = notification.Time.ToLocalTime();
                var data = rawContent.Substring("SENDSELFIMAGE:".Length).Split('|');
                if (data.Length != 2) throw new InvalidDataException($"Wrong ImageMessage formst:'{rawContent}'");
                var path = data[0];
                var description = data[1];
                return new ImageMessage(id, tableId, senderId, rawContent, path, description, time, true);
            }
        }

        /// <summary>
        /// Keeps only the first pipe-separated field as a frame id; unlike audio and image, there
        /// is no part-count check.
        /// </summary>
        private class VideoMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var rawContent = notification.Content;
                var time = notification.Time.ToLocalTime();
                var data = rawContent.Substring("VIDEO:".Length).Split('|');
                // Split always returns at least one element, so data[0] is always in range; for
                // "VIDEO:f1|x" the frame id is f1 and x is dropped, and "VIDEO:" yields an empty
                // frame id.
                var frameId = data[0];
                return new Interfaces.Data.VideoMessage(id, tableId, senderId, rawContent, frameId, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                // Rewritten to SENDSELFVIDEO:; the body is cut at that prefix's length.
                var rawContent = notification.Content.Replace("VIDEO:", "SENDSELFVIDEO:");
                var time = notification.Time.ToLocalTime();
                var data = rawContent.Substring("SENDSELFVIDEO:".Length).Split('|');
                var frameId = data[0];
                return new Interfaces.Data.VideoMessage(id, tableId, senderId, rawContent, frameId, time, true);
            }

        }

        /// <summary>
        /// Live video content is returned as a plain TextMessage; the raw content, which keeps the
        /// prefix, is what tells it apart from ordinary text.
        /// </summary>
        private class LiveVideoMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var rawContent = notification.Content;
                var time = notification.Time.ToLocalTime();
                var content = rawContent.Substring("LIVEVIDEO:".Length);
                return new TextMessage(id, tableId, senderId, rawContent, content, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                // Becomes SENDLIVEVIDEO:, so the Substring below removes 14 characters.
                var rawContent= notification.Content.Replace("LIVEVIDEO:", "SENDLIVEVIDEO:");
                var time = notification.Time.ToLocalTime();
                var content = rawContent.Substring("SENDLIVEVIDEO:".Length);
                return new TextMessage(id, tableId, senderId, rawContent, content, time, true);
            }
        }

        /// <summary>
        /// Record notifications are likewise returned as a TextMessage with the RECORD: prefix
        /// removed.
        /// </summary>
        private class ExamRecordMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var time = notification.Time.ToLocalTime();
                var rawContent = notification.Content;
                var content = rawContent.Substring("RECORD:".Length);
                return new TextMessage(id, tableId, senderId, rawContent, content, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                // Becomes SENDRECORD:, an 11-character prefix that the next Substring strips.
                var rawContent = notification.Content.Replace("RECORD:", "SENDRECORD:");
                var time = notification.Time.ToLocalTime();
                var content = rawContent.Substring("SENDRECORD:".Length);
                return new TextMessage(id, tableId, senderId, rawContent, content, time, true);
            }
        }

        /// <summary>
        /// System notifications are parsed the same way regardless of which entry point is used.
        /// </summary>
        private class SystemMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                return Parse(notification);
            }

            private static IChatMessage Parse(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var rawContent = notification.Content;
                var time = notification.Time.ToLocalTime();
                var content = rawContent.Substring("SYSTEM:".Length);
                // The final flag is false and the prefix is not rewritten, even when this is
                // reached through ParsesSelfMessage, so a system message never comes back marked
                // as the user's own.
                return new SytemMessage(id, tableId, senderId, rawContent, content, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                return Parse(notification);
            }
        }

        /// <summary>
        /// Takes the third colon-separated field as the content, falling back to the last field
        /// when there are fewer than three.
        /// </summary>
        private class LiveTalkingMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                var rawContent = notification.Content;
                var time = notification.Time.ToLocalTime();
                // E.g. "LIVETALKING:a:b:c" splits into four fields and gives b; "LIVETALKING:a"
                // gives a; "LIVETALKING:" gives an empty string. Split never returns an empty
                // array, so LastOrDefault does not yield null here.
                var splits = rawContent.Split(':');
                var content = splits.LastOrDefault();
                if (splits.Length >= 3)
                {
                    content = splits[2];
                }
                return new LiveTalkingChatMessage(id, tableId, senderId, rawContent, content, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                var id = notification.Id;
                var tableId = notification.TableId;
                var senderId = notification.SenderId;
                // Only the type word changes and its colon stays, so the field count and chosen
                // content match the other-sender form; only the raw content and the flag differ.
                var rawContent = notification.Content.Replace("LIVETALKING:", "SENDLIVETALKING:");
                var time = notification.Time.ToLocalTime();
                var splits = rawContent.Split(':');
                var content = splits.LastOrDefault();
                if (splits.Length >= 3)
                {
                    content = splits[2];
                }
                return new LiveTalkingChatMessage(id, tableId, senderId, rawContent, content, time, true);
            }
        }

        /// <summary>
        /// Same colon-split rule as the live-talking parser, building an RTCLiveTalkingChatMessage
        /// instead.
        /// </summary>
        class RTCLiveTalkingMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawContent = notification.Content;
                DateTime time = notification.Time.ToLocalTime();
                // The prefix word is field 0, so for "RTCLIVETALKING:x:y" the content is y.
                string[] splits = rawContent.Split(':');
                string content = splits.LastOrDefault();
                if (splits.Length >= 3)
                {
                    content = splits[2];
                }
                return new RTCLiveTalkingChatMessage(id, tableId, senderId, rawContent, content, time, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                // Rewritten to SENDRTCLIVETALKING:; the longer first field does not change how the
                // remaining fields split.
                string rawContent = notification.Content.Replace("RTCLIVETALKING:", "SENDRTCLIVETALKING:");
                DateTime time = notification.Time.ToLocalTime();
                string[] splits = rawContent.Split(':');
                string content = splits.LastOrDefault();
                if (splits.Length >= 3)
                {
                    content = splits[2];
                }
                return new RTCLiveTalkingChatMessage(id, tableId, senderId, rawContent, content, time, true);
            }
        }

        public ChatMessageParser()
        {
            // Keys include the trailing colon. No key is a prefix of another (LIVEVIDEO: does not
            // start with VIDEO:, nor RTCLIVETALKING: with LIVETALKING:), so at most one entry
            // matches any content and the dispatch does not depend on the dictionary's enumeration
            // order; a new key that is a prefix of an existing one would break that.
            _messageParsers = new Dictionary<string, MessageParserBase>
            {
                {"TEXT:", new TextMessageParser()},
                {"AUDIO:", new AudioMessageParser()},
                {"IMAGE:", new ImageMessageParser()},
                {"LIVEVIDEO:", new LiveVideoMessageParser()},
                {"RECORD:", new ExamRecordMessageParser()},
                {"SYSTEM:", new SystemMessageParser()},
                {"LIVETALKING:", new LiveTalkingMessageParser()},
                {"RTCLIVETALKING:", new RTCLiveTalkingMessageParser()},
                {"VIDEO:",new VideoMessageParser()}
            };
        }

        /// <summary>
        /// For messages from other senders; the content must start with one of the registered
        /// prefixes.
        /// </summary>
        public IChatMessage ParseOtherMessage(ReceiveMessageNotification receiveMessageNotification)
        {
            var content = receiveMessageNotification.Content;
            // A linear scan with StartsWith rather than a key lookup, since the key is only the
            // start of the content; when nothing matches, FirstOrDefault returns a default pair
            // whose Value is null.
            var parser = _messageParsers.FirstOrDefault(m => content.StartsWith(m.Key)).Value;
            if (parser == null)
            {
                // Unknown prefixes, including an empty content string, end here rather than being
                // treated as text.
                throw new ArgumentException("Can't find correct message parser.");
            }

            return parser.ParseOtherChatMessage(receiveMessageNotification);
        }

        /// <summary>
        /// For the user's own messages; dispatch uses the original, unrewritten prefix, and the
        /// chosen parser performs the SEND rewrite itself.
        /// </summary>
        public IChatMessage ParsesSelfMessage(ReceiveMessageNotification receiveMessageNotification)
        {
            var content = receiveMessageNotification.Content;
            var parser = _messageParsers.FirstOrDefault(m => content.StartsWith(m.Key)).Value;
            if (parser == null)
            {
                throw new ArgumentException("Can't find correct message parser.");
            }

            return parser.ParseSelfChatMessage(receiveMessageNotification);
        }

        /// <summary>
        /// Maps each type prefix to its stateless parser; filled once in the constructor and only
        /// read afterwards.
        /// </summary>
        private readonly Dictionary<string, MessageParserBase> _messageParsers;
    }
}
