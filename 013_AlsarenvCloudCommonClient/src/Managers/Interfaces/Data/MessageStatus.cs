/*
 * Send and receive states of a chat message, plus a missing chat room and no permission to speak.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 消息状态
    /// </summary>
    public enum MessageStatus
    {
        Sending,
        SendSuccess,
        SendFail,
        Receiving,
        ReceiveSuccess,
        ReceiveFail,
        ChatTableNotExisting,
        NoPermissionSpeaking
    }
}
