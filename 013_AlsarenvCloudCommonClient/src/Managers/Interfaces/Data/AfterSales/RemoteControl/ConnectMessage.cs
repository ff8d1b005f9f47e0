
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    /// <summary>
    /// 远程协助连接消息
    /// </summary>
    [System.Serializable]
    public class ConnectMessage : RmControlMessage
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConnectMessage() : base() { }

        /// <summary>
        /// 序列化构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化上下文</param>
        protected ConnectMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion

    }
}
