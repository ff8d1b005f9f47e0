/*
 * Turns a received chat notification into a typed chat message by matching the start of its
 * Content against a fixed table of prefixes and handing it to the parser registered for that
 * prefix. Each parser has two entry points. ParseOtherMessage reaches the variant that builds a
 * message flagged false. ParsesSelfMessage reaches the variant that, for every kind except SYSTEM,
 * flags the message true and rewrites the prefix to a SEND form that is kept as the raw text. All
 * parsers copy Id, TableId and SenderId unchanged and convert Time to local time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community.RTCLiveTalking;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    class ChatMessageParser
    {
        /// <summary>
        /// Maps a content prefix, colon included, to its parser. No key is a prefix of another (for
        /// example "LIVETALKING:" does not begin "RTCLIVETALKING:"), so at most one entry can match
        /// a given content and the enumeration order never decides which parser is used.
        /// </summary>
        private readonly Dictionary<string, MessageParserBase> _messageParsers;

        public ChatMessageParser()
        {
            // The parsers hold no state, so one instance of each serves every call on this object.
            // Adding a message kind means one entry here plus a MessageParserBase subclass. A
            // duplicate key would make this initializer throw ArgumentException at construction.
            _messageParsers = new Dictionary<string, MessageParserBase>
                {
                    {"TEXT:",new TextMessageParser()},
                    {"AUDIO:",new AudioMessageParser()},
                    {"IMAGE:",new ImageMessageParser()},
                    {"LIVEVIDEO:",new LiveVideoMessageParser()},
                    {"RECORD:",new ExamRecordMessageParser()},
                    {"SYSTEM:",new SystemMessageParser() },
                    {"LIVETALKING:",new LiveTalkingMessageParser()},
                    {"RTCLIVETALKING:",new RTCLiveTalkingMessageParser() }
                };
        }

        public IChatMessage ParseOtherMessage(ReceiveMessageNotification receiveMessageNotification)
        {
            string content = receiveMessageNotification.Content;
            // FirstOrDefault yields a default KeyValuePair when no key matches, and its Value is
            // null, which is what the check below tests. For example, content "VIDEO:x" matches
            // nothing and throws ArgumentException. A null Content throws NullReferenceException
            // from StartsWith before the check is reached.
            MessageParserBase messageParserBase = _messageParsers.FirstOrDefault(m => content.StartsWith(m.Key)).Value;
            if (messageParserBase == null)
            {
                throw new ArgumentException("Can't find correct message parser.");
            }
            return messageParserBase.ParseOtherChatMessage(receiveMessageNotification);
        }

        public IChatMessage ParsesSelfMessage(ReceiveMessageNotification receiveMessageNotification)
        {
            string content = receiveMessageNotification.Content;
            // Matching uses the received prefix; the rewrite to a SEND form happens only later,
            // inside the chosen parser's self variant.
            MessageParserBase messageParserBase = _messageParsers.FirstOrDefault(m => content.StartsWith(m.Key)).Value;
            if (messageParserBase == null)
            {
                throw new ArgumentException("Can't find correct message parser.");
            }
            return messageParserBase.ParseSelfChatMessage(receiveMessageNotification);
        }

        /// <summary>
        /// Each subclass strips its own prefix by length, so it relies on receiving only content
        /// that the table matched to its key.
        /// </summary>
        private abstract class MessageParserBase
        {
            public abstract IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification);

            public abstract IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification);
        }

        private class TextMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content;
                DateTime dateTime = notification.Time.ToLocalTime();
                // The prefix is cut off by length, so "TEXT:hi" gives the message "hi", while the
                // untouched content is kept as the raw text.
                string message = rawMessage.Substring("TEXT:".Length);

                return new TextMessage(id, tableId, senderId, rawMessage, message, dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                // The stored raw text now starts with SENDTEXT:, and the body is cut from that
                // longer prefix. So "TEXT:hi" still yields "hi", but the raw text becomes
                // "SENDTEXT:hi".
                string rawMessage = notification.Content.Replace("TEXT:", "SENDTEXT:");
                DateTime dateTime = notification.Time.ToLocalTime();
                string message = rawMessage.Substring("SENDTEXT:".Length);

                // The final argument is true on every self path except SYSTEM, and false on every
                // other path.
                return new TextMessage(id, tableId, senderId, rawMessage, message, dateTime, true);
            }
        }

        private class AudioMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content;
                DateTime dateTime = notification.Time.ToLocalTime();

                // The body must split on '|' into exactly two fields. "AUDIO:a|b" gives a and b,
                // while "AUDIO:a" or "AUDIO:a|b|c" throw InvalidDataException.
                string[] items = rawMessage.Substring("AUDIO:".Length).Split('|');
                if (items.Length != 2)
                {
                    throw new InvalidDataException("Wrong AudioMessage format:'" + rawMessage + "'");
                }

                return new AudioMessage(id, tableId, senderId, rawMessage, items[0], items[1], dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                // The prefix is rewritten before splitting, so the error text below quotes the
                // rewritten content rather than the received one.
                string rawMessage = notification.Content.Replace("AUDIO:", "SENDSELFAUDIO:");
                DateTime dateTime = notification.Time.ToLocalTime();

                string[] items = rawMessage.Substring("SENDSELFAUDIO:".Length).Split('|');
                if (items.Length != 2)
                {
                    throw new InvalidDataException("Wrong AudioMessage format:'" + rawMessage + "'");
                }

                return new AudioMessage(id, tableId, senderId, rawMessage, items[0], items[1], dateTime, true);
            }
        }

        private class ImageMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content;
                DateTime dateTime = notification.Time.ToLocalTime();

                // Same two-field rule as audio: exactly one '|' in the body, otherwise
                // InvalidDataException.
                string[] items = rawMessage.Substring("IMAGE:".Length).Split('|');
                if (items.Length != 2)
                {
                    throw new InvalidDataException("Wrong ImageMessage formst:'" + rawMessage + "'");
                }

                return new ImageMessage(id, tableId, senderId, rawMessage, items[0], items[1], dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content.Replace("IMAGE:", "SENDSELFIMAGE:");
                DateTime dateTime = notification.Time.ToLocalTime();

                // The split runs after the SENDSELFIMAGE: rewrite, and the same exactly-two-fields
                // rule applies.
                string[] items = rawMessage.Substring("SENDSELFIMAGE:".Length).Split('|');
                if (items.Length != 2)
                {
                    throw new InvalidDataException("Wrong ImageMessage formst:'" + rawMessage + "'");
                }

                return new ImageMessage(id, tableId, senderId, rawMessage, items[0], items[1], dateTime, true);
            }
        }

        private class LiveVideoMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content;
                DateTime dateTime = notification.Time.ToLocalTime();
                // A LIVEVIDEO message becomes a plain TextMessage with the prefix stripped; only
                // its raw text still shows the kind.
                string message = rawMessage.Substring("LIVEVIDEO:".Length);

                return new TextMessage(id, tableId, senderId, rawMessage, message, dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content.Replace("LIVEVIDEO:", "SENDLIVEVIDEO:");
                DateTime dateTime = notification.Time.ToLocalTime();
                string message = rawMessage.Substring("SENDLIVEVIDEO:".Length);

                return new TextMessage(id, tableId, senderId, rawMessage, message, dateTime, true);
            }
        }

        private class ExamRecordMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                DateTime dateTime = notification.Time.ToLocalTime();

                string rawMessage = notification.Content;
                // A RECORD message is likewise returned as a TextMessage whose body is everything
                // after the prefix.
                string message = rawMessage.Substring("RECORD:".Length);

                return new TextMessage(id, tableId, senderId, rawMessage, message, dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                // The raw text gets the SENDRECORD: prefix, and the body is taken after that, so
                // the body matches the other path's result.
                string rawMessage = notification.Content.Replace("RECORD:", "SENDRECORD:");
                DateTime dateTime = notification.Time.ToLocalTime();

                string message = rawMessage.Substring("SENDRECORD:".Length);

                return new TextMessage(id, tableId, senderId, rawMessage, message, dateTime, true);
            }
        }

        private class SystemMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                // Both entry points call Parse, so a SYSTEM message is always flagged false and
                // keeps its received raw text, whichever path it comes through.
                return Parse(notification);
            }

            private static IChatMessage Parse(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content;
                DateTime dateTime = notification.Time.ToLocalTime();
                // The body is everything after "SYSTEM:", for example "SYSTEM:ok" gives "ok".
                string message = rawMessage.Substring("SYSTEM:".Length);

                return new SytemMessage(id, tableId, senderId, rawMessage, message, dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                return Parse(notification);
            }
        }

        private class LiveTalkingMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content;
                DateTime dateTime = notification.Time.ToLocalTime();
                // Split runs over the whole raw text, prefix included, so items[0] is the prefix
                // word and the message is the third segment. "LIVETALKING:a:b:c" gives "b", and
                // "c" is dropped. With fewer than three segments the last one is used, so
                // "LIVETALKING:x" gives "x". Split always returns at least one element, so
                // LastOrDefault returns a string here.
                string[] items = rawMessage.Split(':');
                string message = items.LastOrDefault();
                if (items.Length >=3)
                {
                    message = items[2];
                }

                return new LiveTalkingChatMessage(id, tableId, senderId, rawMessage, message, dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content.Replace("LIVETALKING:", "SENDLIVETALKING:");
                DateTime dateTime = notification.Time.ToLocalTime();
                // The SEND rewrite keeps the prefix as a single colon-free segment, so the index-2
                // rule picks the same body as on the other path.
                string[] items = rawMessage.Split(':');
                string message = items.LastOrDefault();
                if (items.Length >= 3)
                {
                    message = items[2];
                }

                return new LiveTalkingChatMessage(id, tableId, senderId, rawMessage, message, dateTime, true);
            }
        }

        private class RTCLiveTalkingMessageParser : MessageParserBase
        {
            public override IChatMessage ParseOtherChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content;
                DateTime dateTime = notification.Time.ToLocalTime();
                // Same segment rule as live talking: "RTCLIVETALKING:a:b" gives "b", and
                // "RTCLIVETALKING:a" gives "a".
                string[] items = rawMessage.Split(':');
                string message = items.LastOrDefault();
                if (items.Length >= 3)
                {
                    message = items[2];
                }

                return new RTCLiveTalkingChatMessage(id, tableId, senderId, rawMessage, message, dateTime, false);
            }

            public override IChatMessage ParseSelfChatMessage(ReceiveMessageNotification notification)
            {
                string id = notification.Id;
                string tableId = notification.TableId;
                string senderId = notification.SenderId;
                string rawMessage = notification.Content.Replace("RTCLIVETALKING:", "SENDRTCLIVETALKING:");
                DateTime dateTime = notification.Time.ToLocalTime();
                // After the rewrite, items[0] is "SENDRTCLIVETALKING", so the indices still line
                // up with the other path.
                string[] items = rawMessage.Split(':');
                string message = items.LastOrDefault();
                if (items.Length >= 3)
                {
                    message = items[2];
                }

                return new RTCLiveTalkingChatMessage(id, tableId, senderId, rawMessage, message, dateTime, true);
            }
        }
    }
}
