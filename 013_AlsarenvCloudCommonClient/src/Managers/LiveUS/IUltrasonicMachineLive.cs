using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    /// <summary>
    /// 机卡直播
    /// </summary>
    public interface IUltrasonicMachineLive
    {
        /// <summary>
        /// 刷新已经连接了机器 发送videostatus
        /// </summary>
        /// <param name="terminalInfo"></param>
        /// <param name="isMannualyRetry"></param>
        void RefreshTerminal(TerminalInfo terminalInfo, bool isMannualyRetry = false);

        /// <summary>
        /// 请求机卡直播
        /// </summary>
        /// <param name="currentTerminalInfo"></param>
        /// <param name="featureSource">点击直播/预览来源 默认点击直播</param>
        /// <param name="isManuallyRetry"></param>
        /// <returns></returns>
        IUsLivePlayer RequestLive(TerminalInfo currentTerminalInfo, FeatureSource featureSource = FeatureSource.Cloud, string messageId = "", string roomId = "", bool isTeacher = false, bool isManuallyRetry = false);

        /// <summary>
        ///  请求机卡直播  不传能力直接请求直播的终端
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="featureSource"></param>
        /// <param name="isManuallyRetry"></param>
        /// <returns></returns>
        OpenTerminalLiveResultData RequestLive(string terminalId, FeatureSource featureSource, string messageId = "", string roomId = "",bool isTeacher =false, bool isManuallyRetry =false);
        /// <summary>
        /// 退出机卡直播
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="featureSource">点击直播/预览来源 默认点击直播</param>
        void QuitLive(string terminalId,FeatureSource featureSource = FeatureSource.Cloud);
        /// <summary>
        /// 移除其它模块对该机器正在请求的直播
        /// </summary>
        /// <param name="terminalId"></param>
        void RemovePlayerOnOtherModuel(string terminalId);

        /// <summary>
        /// 释放该直播请求
        /// </summary>
        void Dispose();
    }
}
