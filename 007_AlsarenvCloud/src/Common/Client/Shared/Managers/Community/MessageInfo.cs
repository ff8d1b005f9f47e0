/*
 * Holds a message summary with the time it was last updated.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    public class MessageInfo
    {
        public string Summary { get; set; }

        public DateTime LastUpdateTime { get; set; }
    }
}
