/*
 * Result of opening a terminal live stream: the state, the URLs and enable flags for the terminal
 * and camera channels, their frame sizes, the protocol, and the terminal room and user ids. It is
 * a plain data record; nothing here checks that sizes are positive or that the URLs match the
 * enable flags.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    ///  open terminal live result
    /// </summary>
    public class OpenTerminalLiveResultData
    {
        public LiveStates State { get; set; }
        public string TerminalUrl { get; set; }
        public string CameraUrl { get; set; }
        public bool TerminalLiveEnabled { get; set; }
        public bool CameraLiveEnabled { get; set; }
        public bool IsMergeChannel { get; set; }

        public int TerminalWidth { get; set; }
        public int TerminalHeight { get; set; }
        public int CameraWidth { get; set; }
        public int CameraHeight { get; set; }

        public RtcChatTerminalLivingInfo RtcChatTerminalInfo { get; set; }
        public LiveProtocol LiveProtocol { get; set; }

        public int TerminalIntegerRoomId { get; set; }
        public LiveStates TerminalLiveStatus { get; set; }
        public string TerminalUserId { get; set; }
        public string CameraUserId { get; set; }
    }
}
