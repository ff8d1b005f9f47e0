/*
 * Public-field record of a live URL notice: id, URL, open status, channel description and terminal
 * source.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class UrlNotification
    {
        public string Id;

        public string LiveUrl;

        public OpenVideoStatus OpenStatus;

        public ChannelDescription Description;

        public LoginSource TerminalSource;
    }
}
