/*
 * Carries a terminal id, a user id and source, and a list of ChannelInformationMessage entries
 * read from the Channels tag. MainChannelMessage and DeputyChannelMessage each find the entry
 * whose description is TerminalChannel or CameraChannel and keep it in a private field, so later
 * reads skip the scan. Dispose clears both cached entries before the base cleanup.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(TerminalVideoTagId.StartPushStreamNotification)]
    public class StartPushStreamNotification : DictionaryMessage
    {
        /// <summary>
        /// Backing caches for the two channel properties. They stay null until a lookup finds a
        /// match, so a failed lookup scans again on the next read.
        /// </summary>
        private ChannelInformationMessage _mainChannelMessage;
        private ChannelInformationMessage _deputyChannelMessage;
        [MessageMember(TerminalVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(TerminalVideoTagId.UserId)]
        public string UserId { get; set; }
        [MessageMember(TerminalVideoTagId.UserSource)]
        public LoginSource UserSource { get; set; }

        /// <summary>
        /// Once an entry has been found it is kept, even if Channels is later replaced with a
        /// different list.
        /// </summary>
        public ChannelInformationMessage MainChannelMessage => _mainChannelMessage ?? (_mainChannelMessage = GetChannel(ChannelDescription.TerminalChannel));

        public ChannelInformationMessage DeputyChannelMessage => _deputyChannelMessage ?? (_deputyChannelMessage = GetChannel(ChannelDescription.CameraChannel));

        [MessageListMember(TerminalVideoTagId.Channels, TerminalVideoTagId.ChannelInformationMessage)]
        public IReadOnlyList<ChannelInformationMessage> Channels { get; set; }

        /// <summary>
        /// Returns the first channel whose description equals the argument, or null when Channels
        /// is null or has no match. For example, with Channels [CameraChannel, TerminalChannel],
        /// asking for TerminalChannel returns the second entry.
        /// </summary>
        private ChannelInformationMessage GetChannel(ChannelDescription channelDescription)
        {
            if (Channels != null)
            {
                foreach (var c in Channels)
                {
                    if (c.ChannelDescription == channelDescription)
                    {
                        return c;
                    }
                    else if (c.ChannelDescription == channelDescription)
                    {
                        return c;
                    }
                }
            }

            return null;
        }
        public static StartPushStreamNotification Convert(Message message) => ConvertToMessage<StartPushStreamNotification>(message);

        protected override void Dispose(bool disposing)
        {
            _mainChannelMessage = null;
            _deputyChannelMessage = null;
            base.Dispose(disposing);
        }
    }
}
