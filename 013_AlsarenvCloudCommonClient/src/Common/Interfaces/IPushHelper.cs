using Alsaren.vCloud.Common.Client.Managers.Training;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// 推流辅助器
    /// </summary>
    public interface IPushHelper
    {
        /// <summary>
        /// 创建直播推流对像相关
        /// </summary>
        ILivePusher CreatePusher(SmartPushConfiguration currentPushConfiguration, string screenLivePushUrl);
    }
}
