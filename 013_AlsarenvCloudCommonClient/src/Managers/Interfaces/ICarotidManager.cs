/*
 * Declares the contract for tracking the carotid exam being viewed and fetching its 3D model
 * files. Selection changes, downloaded files, token lists and download progress each reach
 * subscribers through their own event.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Event payload for Carotid3DFileDownloaded that says which exam's data arrived.
    /// </summary>
    public interface ICarotid3DDownloadArgs
    {
        string ExamDataId { get; }
    }


    /// <summary>
    /// CarotidManager
    /// </summary>
    public interface ICarotidManager : IClientManager
    {
        /// <summary>
        /// 获取当前正在查看的检查数据Id
        /// </summary>
        string CurrentSelectedExamDataId { get; }

        ExamData CurrentExamData { get; }

        event EventHandler SelectedExamDataChanged;

        event EventHandler<ICarotid3DDownloadArgs> Carotid3DFileDownloaded;

        event EventHandler<IEnumerable<Carotid3DTokensInfo>> CarotidTokenInfosUpdated;

        event EventHandler<Carotid3DDownloadProgressArgs> DownloadProgressChanged;

        void StartGet3DTokensInfo();

        /// <summary>
        /// Looks up the stored 3D token info for one exam id.
        /// </summary>
        Carotid3DTokensInfo GetCarotid3DTokens(string examDataId);

        /// <summary>
        /// Takes the exam along with its surface and mdl tokens, the kind of values carried by
        /// Carotid3DTokensInfo.
        /// </summary>
        void DownloadFiles(ExamData examData, string surfaceToken, string mdlToken);

        void StopGet3DModels() ;

        /// <summary>
        /// Resets the selection exposed by CurrentSelectedExamDataId and CurrentExamData.
        /// </summary>
        void ClearCurrentSelectedExamData();

        void StoreCarotidTokens(IList<Carotid3DTokensInfo> tokens);
    }
}
