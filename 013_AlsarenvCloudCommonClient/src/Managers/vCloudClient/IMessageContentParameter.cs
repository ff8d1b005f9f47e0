using Alsaren.IUS.Common.Utilities.Executors;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// 自定义消息接口
    /// </summary>
    public interface IMessageContentParameter : IIdContext
    {
        /// <summary>
        /// 类型标记
        /// </summary>
        string Key { get; }

        /// <summary>
        /// 发送消息类型前缀
        /// </summary>
        string SendMessagePrefix { get; }

        /// <summary>
        /// 文本内容
        /// </summary>
        string Content { get; }

        /// <summary>
        /// 聊天表编号
        /// </summary>
        string ChatTableId { get; }

        /// <summary>
        /// 增加key的前缀内容
        /// </summary>
        /// <returns></returns>
        string AddKeyPrefix();

        /// <summary>
        /// 增加文本信息的前缀
        /// </summary>
        /// <returns></returns>
        string AddSendTextPrefix();
    }
}
