using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Who started a chat, their account type and room. OnlyAudio is set for a sound-only chat.
    /// </summary>
    public class ChatInitiatorInfo
    {
        /// <summary>
        /// 請求人(主動)Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 請求人(主動)帳號類型
        /// </summary>
        public AccountType SubscriberType { get; set; }

        /// <summary>
        /// 房間Id
        /// </summary>
        public string RoomId { get; set; }

        /// <summary>
        /// 是否只有聲音
        /// </summary>
        public bool OnlyAudio { get; set; }
    }

    /// <summary>
    /// Adds the terminal id for remote diagnosis chats.
    /// </summary>
    public class RemoteDiagnosisChatInitiatorInfo : ChatInitiatorInfo
    {
        /// <summary>
        /// 終端機Id
        /// </summary>
        public string TerminalId{ get; set; }
    }

    /// <summary>
    /// Has the same fields as ChatInitiatorInfo except OnlyAudio, but does not derive from it.
    /// </summary>
    public class ChatSubscriberInfo
    {
        /// <summary>
        /// 請求人(主動)Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 請求人(主動)帳號類型
        /// </summary>
        public AccountType SubscriberType { get; set; }

        /// <summary>
        /// 房間Id
        /// </summary>
        public string RoomId { get; set; }
    }
}
