/*
 * Holds the state of one refresh attempt: its status, how many attempts have been made so far, and
 * the room, terminal and message IDs it belongs to. Every member is a plain settable property with
 * no validation or logic, so any caller can set values such as a negative attempt count or null
 * IDs.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Managers.VNCS;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Rtc;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    public class RefreshStatusInfo
    {
        /// <summary>
        /// 刷新状态
        /// </summary>
        public RefreshStatus RefreshStatus { get; set; }

        /// <summary>
        /// 当前尝试次数
        /// </summary>
        public int CurrentAttempt { get; set; }

        /// <summary>
        /// 会话Id
        /// </summary>
        public string RoomId { get; set; }

        /// <summary>
        /// 终端id
        /// </summary>
        public string TerminalId { get; set; }

        /// <summary>
        /// 消息id
        /// </summary>
        public string MessageId { get; set; }
    }
}
