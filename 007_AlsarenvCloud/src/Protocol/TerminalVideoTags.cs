/*
 * Defines the tag objects for the terminal video messages. TerminalVideoTag pairs a
 * TerminalVideoTagId with a TransferType and hands the enum's integer value and name to
 * MessageTag. TerminalVideoTags holds one shared static instance per id. The static properties
 * stay null until InitializeTags runs; its first call builds all twenty tags and sets a flag, so
 * later calls change nothing and every caller sees the same objects. Dictionary tags name messages
 * such as the start and stop push-stream notifications and results, while String, Integer and List
 * tags name the fields inside them.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    internal class TerminalVideoTag : MessageTag
    {
        /// <summary>
        /// The base receives the numeric enum value as the tag id and the enum member name as its
        /// text, so StartPushStreamNotification is named by that same word.
        /// </summary>
        public TerminalVideoTag(TerminalVideoTagId id, TransferType type)
               : base((int)id, id.ToString(), type) { }
    }

    internal class TerminalVideoTags
    {
        /// <summary>
        /// Set only at the end of InitializeTags, after every property is assigned; it keeps repeat
        /// calls from replacing the existing instances.
        /// </summary>
        private static bool _initialized;

        /// <summary>
        /// Setters are private, so these values change only inside InitializeTags.
        /// </summary>
        public static TerminalVideoTag StartPushStreamNotification { get; private set; }
        public static TerminalVideoTag StartPushStreamResult { get; private set; }
        public static TerminalVideoTag StopPushStreamNotification { get; private set; }
        public static TerminalVideoTag StopPushStreamResult { get; private set; }
        public static TerminalVideoTag UserId { get; private set; }
        public static TerminalVideoTag TerminalId { get; private set; }
        public static TerminalVideoTag ChannelId { get; private set; }
        public static TerminalVideoTag OpenVideoStatus { get; private set; }
        public static TerminalVideoTag StartPushStreamStatus { get; private set; }
        public static TerminalVideoTag StopPushStreamStatus { get; private set; }
        public static TerminalVideoTag Terminals { get; private set; }
        public static TerminalVideoTag Url { get; private set; }
        public static TerminalVideoTag Description { get; private set; }
        public static TerminalVideoTag ChannelInformationMessage { get; private set; }
        public static TerminalVideoTag ChannelDescription { get; private set; }
        public static TerminalVideoTag Channels { get; private set; }
        public static TerminalVideoTag PushStreamStatus { get; private set; }
        public static TerminalVideoTag StartPushStreamStatusList { get; private set; }
        public static TerminalVideoTag UserSource { get; private set; }
        public static TerminalVideoTag TerminalSource { get; private set; }


        /// <summary>
        /// Takes no argument and returns nothing; it only fills the static properties, once.
        /// </summary>
        internal static void InitializeTags()
        {
            if (!_initialized)
            {
                // The four push-stream notification and result tags are Dictionary tags, as are
                // ChannelInformationMessage and PushStreamStatus further down.
                StartPushStreamNotification = new TerminalVideoTag(TerminalVideoTagId.StartPushStreamNotification, TransferType.Dictionary);
                StartPushStreamResult = new TerminalVideoTag(TerminalVideoTagId.StartPushStreamResult, TransferType.Dictionary);
                StopPushStreamNotification = new TerminalVideoTag(TerminalVideoTagId.StopPushStreamNotification, TransferType.Dictionary);
                StopPushStreamResult = new TerminalVideoTag(TerminalVideoTagId.StopPushStreamResult, TransferType.Dictionary);
                UserId = new TerminalVideoTag(TerminalVideoTagId.UserId, TransferType.String);
                TerminalId = new TerminalVideoTag(TerminalVideoTagId.TerminalId, TransferType.String);
                ChannelId = new TerminalVideoTag(TerminalVideoTagId.ChannelId, TransferType.String);
                OpenVideoStatus = new TerminalVideoTag(TerminalVideoTagId.OpenVideoStatus, TransferType.Integer);
                StartPushStreamStatus = new TerminalVideoTag(TerminalVideoTagId.StartPushStreamStatus, TransferType.Integer);
                StopPushStreamStatus = new TerminalVideoTag(TerminalVideoTagId.StopPushStreamStatus, TransferType.Integer);
                // Terminals, Channels and StartPushStreamStatusList are the List tags; the status
                // values around them are Integer.
                Terminals = new TerminalVideoTag(TerminalVideoTagId.Terminals, TransferType.List);
                Url = new TerminalVideoTag(TerminalVideoTagId.Url, TransferType.String);
                Description = new TerminalVideoTag(TerminalVideoTagId.Description, TransferType.String);
                ChannelInformationMessage = new TerminalVideoTag(TerminalVideoTagId.ChannelInformationMessage, TransferType.Dictionary);
                ChannelDescription = new TerminalVideoTag(TerminalVideoTagId.ChannelDescription, TransferType.Integer);
                Channels = new TerminalVideoTag(TerminalVideoTagId.Channels, TransferType.List);
                PushStreamStatus = new TerminalVideoTag(TerminalVideoTagId.PushStreamStatus, TransferType.Dictionary);
                StartPushStreamStatusList = new TerminalVideoTag(TerminalVideoTagId.StartPushStreamStatusList, TransferType.List);
                UserSource = new TerminalVideoTag(TerminalVideoTagId.UserSource, TransferType.Integer);
                TerminalSource = new TerminalVideoTag(TerminalVideoTagId.TerminalSource, TransferType.Integer);
                // Set last, so the guard stays false until every property above has been assigned.
                _initialized = true;
            }
        }
    }
}
