/*
 * Mirrors a JSON-RPC response envelope: the protocol version string, the request id and a result.
 */
using System;

using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Setting;
using Alsaren.vCloud.Chat.Emoticons;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Report;

namespace Alsaren.vCloud.Common.Client.Managers.FrontPage
{
    [Serializable]
    internal class CrmResult
    {
        public string jsonrpc
        {
            get;
            set;
        }
        public string id
        {
            get;
            set;
        }
        /// <summary>
        /// Typed as bool, so only a true-or-false result is held.
        /// </summary>
        public bool result
        {
            get;
            set;
        }
    }
}
