using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Converts remote-control messages to and from bytes for the pipe opened by StartPipe, so both
    /// conversions must agree on one byte layout.
    /// </summary>
    public interface IMessageConvert
    {
        /// <summary>
        /// 启动消息管道
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="accountName"></param>
        /// <param name="accountId"></param>
        void StartPipe(int pid, string accountName, string accountId);

        /// <summary>
        /// 数据转字节
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        byte[] ConvertToBytes(RmControlMessage message);

        /// <summary>
        /// 字节转数据
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        RmControlMessage ConvertToMessage(byte[] buffer);

        /// <summary>
        /// 键鼠QEMU qmp通道数据转换
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        ApiInfoViewModel GetViewModelFromEvert(object obj);
    }
}
