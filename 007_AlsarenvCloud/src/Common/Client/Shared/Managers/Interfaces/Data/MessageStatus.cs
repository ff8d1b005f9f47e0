/*
 * Chat message states: sending and receiving each have in-progress, success and failure values;
 * values 6 and 7 cover a missing chat table and no permission to speak.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum MessageStatus
    {
        Sending = 0, // 消息正在上传中

        SendSuccess = 1, // 消息发送成功

        SendFail = 2, // 发送失败

        Receiving = 3, // 消息正在下载中

        ReceiveSuccess = 4, // 消息下载成功

        ReceiveFail = 5, // 下载失败

        ChatTableNotExisting = 6,

        NoPermissionSpeaking = 7
    }
}
