/*
 * Plain data holder pairing a message summary string with the time it was last updated.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class MessageInfo
    {
        public string Summary { get; set; }
        public DateTime LastUpdateTime { get; set; }
    }
}
