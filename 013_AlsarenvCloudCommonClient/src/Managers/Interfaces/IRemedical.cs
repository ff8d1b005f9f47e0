using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract for exam records, exam data, comments and quality control of both images and
    /// reports. Several members come in sync and async pairs that share the same parameters.
    /// </summary>
    public interface IRemedical : IFeature, IDisposable
    {
        /// <summary>
        /// 获取检查记录列表
        /// </summary>
        /// <param name="examRecordFilter"></param>
        /// <returns></returns>
        IEnumerable<ExamRecord> GetExamRecords(IExamRecordFilter examRecordFilter);
        
        /// <summary>
        /// Synchronous form of GetExamWithLabelsRecordsAsync. It returns only the records and
        /// leaves out the label list.
        /// </summary>
        IEnumerable<ExamRecord> GetExamWithLabelsRecords(IExamRecordWithLabelsFilter examRecordFilter);

        /// <summary>
        ///  创建一条检查记录
        /// </summary>
        Task<bool> CreateExamRecord(PatientInfo patientInfo, string prelDiagnosis, bool IsAutomaticForwarding = false, string examId = "", string workOrderId = "");

        /// <summary>
        /// 获取所有上线的Local上级
        /// </summary>
        Task<IEnumerable<LocalGroupAddress>> GetAllSuperiorExpert();

        /// <summary>
        /// 分享检查记录
        /// </summary>
        Task<bool> ShareExamRecord(string terminalRecordId,List<string> receiverIds);

        /// <summary>
        /// 上传会诊图片
        /// </summary>
        /// <param name="consulationId"></param>
        /// <param name="patientInfo"></param>
        /// <param name="vidType"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        bool UploadConsulationImages(string consulationId, PatientInfo patientInfo, VidType vidType, string info);

        /// <summary>
        /// Async form of GetExamRecords, using the same filter.
        /// </summary>
        Task<IEnumerable<ExamRecord>> GetExamRecordsAsync(IExamRecordFilter examRecordFilter); 
        
        /// <summary>
        /// 异步获取检查记录包含标签信息
        /// </summary>
        /// <param name="examRecordFilter"></param>
        /// <returns></returns>
        Task<(IEnumerable<ExamRecord> examRecords, IReadOnlyList<string> labels)> GetExamWithLabelsRecordsAsync(IExamRecordWithLabelsFilter examRecordFilter);

        /// <summary>
        /// 获取检查记录
        /// </summary>
        /// <param name="examRecordId"></param>
        /// <returns></returns>
        ExamRecord GetExamRecord(string examRecordId);

        /// <summary>
        /// 获取检查记录
        /// </summary>
        /// <param name="examRecordId"></param>
        /// <returns></returns>
        Task<ExamRecord> GetExamRecordAsync(string examRecordId);

        /// <summary>
        /// 获取某个检查记录下的检查数据
        /// </summary>
        /// <param name="examRecordId"></param>
        /// <returns></returns>
        IEnumerable<ExamData> GetExamDatas(string examRecordId);

        /// <summary>
        /// 获取某个检查记录下的检查数据
        /// </summary>
        /// <param name="examRecordId">检查记录ID</param>
        /// <param name="nearest">获取检查数据的起始时间,默认为null.当nearest为null时从本地数据库中取检查数据，否则从服务器获取数据</param>
        /// <param name="maxIndex">获取检查数据的方向，1为向后，-1为向前</param>
        /// <returns></returns>
        Task<IEnumerable<ExamData>> GetExamDatasAsync(string examRecordId, DateTime? nearest = null, int maxIndex = 1);

        /// <summary>
        /// 获取某个检查记录下的检查数据，同时包含颈动脉检查信息
        /// </summary>
        /// <param name="examRecordId">检查记录ID</param>
        /// <param name="onlyQualitied">是否仅仅选择合格的图片和视频</param>
        /// <param name="nearest">获取检查数据的起始时间,默认为null.当nearest为null时从本地数据库中取检查数据，否则从服务器获取数据</param>
        /// <param name="maxIndex">获取检查数据的方向，1为向后，-1为向前</param>
        /// <returns></returns>
        Task<ExamDataIncludeCarotidInfos> GetExamDataIncludeCarotidInfosAsync(string examRecordId,bool onlyQualitied, DateTime? nearest = null, int maxIndex = 1);

        /// <summary>
        /// 获取某个检查记录下的检查数据，同时包含颈动脉检查信息
        /// </summary>
        /// <param name="examRecordId">检查记录ID</param>
        /// <param name="nearest">获取检查数据的起始时间,默认为null.当nearest为null时从本地数据库中取检查数据，否则从服务器获取数据</param>
        /// <param name="maxIndex">获取检查数据的方向，1为向后，-1为向前</param>
        /// <returns></returns>
        ExamDataIncludeCarotidInfos GetExamDataIncludeCarotidInfos(string examRecordId, DateTime? nearest = null, int maxIndex = 1);

        /// <summary>
        /// 获取检查图片视频
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="fileNames"></param>
        /// <param name="cancelTokenSource"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        IEnumerable<byte[]> GetFiles(string examId, IList<string> fileNames, CancellationTokenSource cancelTokenSource = null, int timeout = 0);

        /// <summary>
        /// 创建显示通道的方法
        /// </summary>
        /// <param name="iExamData"></param>
        /// <param name="cacheFolder"></param>
        /// <returns></returns>
        IDisplayChannel CreateDisplayChannel(ExamData iExamData, string cacheFolder);

        /// <summary>
        /// 异步创建显示通道
        /// </summary>
        /// <param name="iExamData"></param>
        /// <param name="cacheFolder"></param>
        /// <returns></returns>
        Task<IDisplayChannel> CreateDisplayChannelAsync(ExamData iExamData, string cacheFolder);

        /// <summary>
        /// 判断该条检查记录检查是否被完成
        /// </summary>
        /// <param name="examRecordId"></param>
        Task<bool> CheckRecordFinishedOrNotAsync(string examRecordId);

        /// <summary>
        /// 完成一条检查信息
        /// </summary>
        /// <param name="examRecordId"></param>
        Task FinishExamRecordAsync(string examRecordId);

        /// <summary>
        /// 完成一条检查信息
        /// </summary>
        /// <param name="examRecordId"></param>
        void FinishExamRecord(string examRecordId);

        /// <summary>
        /// 恢复一条已完成的检查
        /// </summary>
        /// <param name="examRecordId"></param>
        Task RecoverFinishedExamRecordAsync(string examRecordId);

        /// <summary>
        /// 传输类型
        /// </summary>
        StorageType StorageType { get; }
        /// <summary>
        /// 添加检查数据批注
        /// </summary>
        /// <param name="examDataId"></param>
        /// <param name="score"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        Task<ExamDataComment> AddExamDataCommentAsync(string examDataId, double score, string comment);

        /// <summary>
        /// 更新检查数据批注
        /// </summary>
        /// <param name="examDataCommentId"></param>
        /// <param name="score"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        Task<DateTime> UpdateExamDataCommentAsync(string examDataCommentId, double score, string comment);

        /// <summary>
        /// 删除检查数据的批注
        /// </summary>
        /// <param name="examDataCommentId"></param>
        /// <returns></returns>
        Task DeleteExamDataCommentAsync(string examDataCommentId);

        /// <summary>
        /// 删除检查记录
        /// </summary>
        /// <param name="examRecordId"></param>
        /// <returns></returns>
        Task<bool> DeleteTerminalRecordAsync(string examRecordId, bool isFinish);
        /// <summary>
        /// 打开或关闭质控评语
        /// </summary>
        string IfShowTextBox { get; set; }
        /// <summary>
        /// 打开或关闭报告质控评语
        /// </summary>
        string IfShowReportTextBox { get; set; }
        /// <summary>
        /// 将质控评语载入输入框或者添加质控评语
        /// </summary>
        bool LoadOpinionIntoTextbox { get; set; }

        /// <summary>
        /// 将报告质控评语载入输入框或者添加质控评语
        /// </summary>
        bool LoadOpinionIntoReportTextbox { get; set; }

        /// <summary>
        /// 是否取消指派质控
        /// </summary>
        bool IfDeleteQC { get; set; }

        /// <summary>
        /// 正在添加/修改质控的图片Id
        /// </summary>
        string SelectedImgId { get; set; }

        /// <summary>
        /// 是否需要改变Tabitem的描述
        /// </summary>
        bool IfChangeDescriptionOfTabItem { get; set; }

        /// <summary>
        /// Raised when IfShowTextBox changes.
        /// </summary>
        event EventHandler IfShowTextBoxHandler;
        /// <summary>
        /// Raised when IfShowReportTextBox changes.
        /// </summary>
        event EventHandler IfShowReportTextBoxHandler;
        /// <summary>
        /// Raised when LoadOpinionIntoTextbox changes.
        /// </summary>
        event EventHandler LoadOpinionIntoTextboxHandler;
        /// <summary>
        /// Raised when LoadOpinionIntoReportTextbox changes.
        /// </summary>
        event EventHandler LoadOpinionIntoReportTextboxHandler;
        /// <summary>
        /// 质控指派每增加一个评语，会接口增加一条，删除时是批量删除
        /// </summary>
        event EventHandler OnDeleteQC;

        /// <summary>
        /// 通过id查质控数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        GetQCDataByIdResult GetQualityControlDatasById(string id);


        /// <summary>
        /// 发送视频图片指派质控内容
        /// </summary>
        /// <param name="TerminalDataId"></param>
        /// <param name="ControlPersonId"></param>
        /// <param name="Opinion"></param>
        /// <returns></returns>
        Task<bool> AddQC(string TerminalDataId, string ControlPersonId, string Opinion, List<Protocol.Messages.Client.Remedical.TerminalDatas.QualityControlScoreItemClientMessage> ScoreItems);

        /// <summary>
        /// 取消指派质控内容
        /// </summary>
        /// <param name="TerminalDataId"></param>
        /// <param name="ControlPersonId"></param>
        /// <returns></returns>
        Task<bool> DeleteQC(string TerminalDataId, string ControlPersonId);

        /// <summary>
        /// 判断当前登录账号是否具有质控权限
        /// </summary>
        /// <returns></returns>
        bool IfCurrenntAccountHasQualityControlJurisdiction();

        /// <summary>
        /// Raised when IfChangeDescriptionOfTabItem changes.
        /// </summary>
        event EventHandler IfChangeDescriptionOfTabItemHandler;

        /// <summary>
        /// 发送打包报告请求
        /// </summary>
        /// <param name="terminalRecordIds"></param>
        /// <returns></returns>
        string PackingReport(List<string> terminalRecordIds);
        /// <summary>
        /// 获取下载报告的文件流
        /// </summary>
        /// <param name="reportToken"></param>
        /// <param name="filePosition"></param>
        /// <returns></returns>
        GetPackingReportFileInfos GetPackingReportFile(string reportToken, long filePosition);
        /// <summary>
        /// 根据terminalRecordId查询质控数据
        /// </summary>
        /// <param name="terminalRecordId"></param>
        /// <returns></returns>
        GetAllQCInfosOfPicAndVideoByRecordIdReturnResult GetAllQCInfosOfPicAndVideoByRecordId(string terminalRecordId);

        /// <summary>
        /// 根据terminalRecordId查询报告质控数据
        /// </summary>
        /// <param name="terminalRecordId"></param>
        /// <returns></returns>
        GetReportQualityControlByRecordIdReturnResult GetAllQCInfosOfReportByRecordId(string terminalRecordId);
        /// <summary>
        /// 报告增加质控
        /// </summary>
        /// <param name="ReportId"></param>
        /// <param name="ControlPersonId"></param>
        /// <param name="Opinion"></param>
        /// <param name="ScoreItems"></param>
        /// <returns></returns>
        Task<bool> ReportAddQC(string ReportId, string ControlPersonId, string Opinion, List<Protocol.Messages.Client.Remedical.Reports.ReportQualityControlScoreItemClientMessage> ScoreItems);
        /// <summary>
        /// 根据质控内容的id查询质控详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<ReportGetQCDataByIdResult> ReportGetQualityControlDatasById(string id);
        /// <summary>
        /// 取消报告质控指派
        /// </summary>
        /// <param name="ReportId"></param>
        /// <param name="ControlPersonId"></param>
        /// <returns></returns>
        Task<bool> DeleteReportQC(string ReportId, string ControlPersonId);
        /// <summary>
        /// Report counterpart of IfDeleteQC. It marks whether a report quality-control assignment
        /// is being cancelled.
        /// </summary>
        bool IfDeleteReportQC { get; set; }
        /// <summary>
        /// Report counterpart of OnDeleteQC.
        /// </summary>
        event EventHandler OnDeleteReportQC;
        /// <summary>
        /// Removes every quality-control assignment on a report in a single call, unlike
        /// DeleteReportQC, which removes one per control person.
        /// </summary>
        Task<bool> DeleteReportQCByReportId(string ReportId);
        /// <summary>
        /// Changes an existing image or video quality-control entry. It takes the same arguments as
        /// AddQC.
        /// </summary>
        Task<bool> EditQC(string TerminalDataId, string ControlPersonId, string Opinion, List<Protocol.Messages.Client.Remedical.TerminalDatas.QualityControlScoreItemClientMessage> ScoreItems);
        /// <summary>
        /// Changes an existing report quality-control entry. It takes the same arguments as
        /// ReportAddQC.
        /// </summary>
        Task<bool> ReportEditQC(string ReportId, string ControlPersonId, string Opinion, List<Protocol.Messages.Client.Remedical.Reports.ReportQualityControlScoreItemClientMessage> ScoreItems);

        /// <summary>
        /// 创建云检查请求
        /// </summary>
        /// <param name="patientId"></param>
        Task<bool> CreateRecordRequest(string patientId, string patientName, List<SelfBuiltCaseInfo> selfBuiltCaseInfos);
    }
}
