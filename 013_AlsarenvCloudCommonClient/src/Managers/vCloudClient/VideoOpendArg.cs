using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// VideoOpendArg
    /// </summary>
    public class VideoOpendArg
    {
	    /// <summary>
	    /// 终端Id
	    /// </summary>
	    public string TerminalId { get; }

        /// <summary>
        /// 多个频道Url
        /// </summary>
        public List<UrlNotification> UrlNotifications { get; }
        /// <summary>
        /// VideoOpendArg
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="urlNotifications"></param>
        public VideoOpendArg(string terminalId,List<UrlNotification> urlNotifications)
        {
	        TerminalId = terminalId;
            // A null argument becomes an empty list, so UrlNotifications is never null.
            UrlNotifications = urlNotifications ?? new List<UrlNotification>();
        }
    }
}
