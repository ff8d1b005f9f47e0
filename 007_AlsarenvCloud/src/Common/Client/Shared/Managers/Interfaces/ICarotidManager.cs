using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid.DownloadArgs;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Holds the selected exam record and drives download of its 3D models.
    /// </summary>
    public interface ICarotidManager : IClientManager
    {
        /// <summary>
        /// 当前选中检查记录的Id
        /// </summary>
        string CurrentSelectedExamDataId { get; }

        /// <summary>
        /// Set by selection; ClearCurrentSelectedExamData resets it.
        /// </summary>
        ExamData CurrentExamData { get; }

        /// <summary>
        /// 当前选中检查记录发生改变
        /// </summary>
        event System.EventHandler SelectedExamDataChanged;

        /// <summary>
        /// 3D模型文件下载完成事件
        /// </summary>
        event System.EventHandler<ICarotid3DDownloadArgs> Carotid3DFileDownloaded;

        /// <summary>
        /// 下载Token更新事件
        /// </summary>
        event System.EventHandler<IEnumerable<Carotid3DTokensInfo>> CarotidTokenInfosUpdated;

        /// <summary>
        /// 文件下载进度变化事件
        /// </summary>
        event System.EventHandler<Carotid3DDownloadProgressArgs> DownloadProgressChanged;

        /// <summary>
        /// 获取检查记录的3D模型下载地址和Token信息
        /// </summary>
        void StartGet3DTokensInfo();

        /// <summary>
        /// 获取某条检查记录的3D模型下载地址和Token信息
        /// </summary>
        /// <param name="examDataId"></param>
        /// <returns></returns>
        Carotid3DTokensInfo GetCarotid3DTokens(string examDataId);

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="examData"></param>
        /// <param name="surfaceToken"></param>
        /// <param name="mdlToken"></param>
        void DownloadFiles(ExamData examData, string surfaceToken, string mdlToken);

        /// <summary>
        /// 停止获取3D模型
        /// </summary>
        void StopGet3DModels();

        /// <summary>
        /// 清空当前选中的检查记录
        /// </summary>
        void ClearCurrentSelectedExamData();

        /// <summary>
        /// Keeps tokens from outside, so GetCarotid3DTokens can answer without a new fetch.
        /// </summary>
        void StoreCarotidTokens(IList<Carotid3DTokensInfo> tokens);
    }
}
