using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    /// <summary>
    /// 颈动脉相关报告生成接口
    /// </summary>
    public interface ICarotidReportGenerator
    {
        /// <summary>
        /// 图片加载完成事件
        /// </summary>
        event EventHandler<bool> ImageLoaded;

        /// <summary>
        /// 更新报告内容
        /// </summary>
        /// <param name="index">除颈总动脉(即CCA)外的动脉</param>
        /// <param name="carotidType">除颈总动脉(即CCA)外的动脉</param>
        void UpdateReportContent(int index, string carotidType);

        /// <summary>
        /// 若fileName是手动保存的图片上传云
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        bool IsManualSaveImage(string fileName);

        /// <summary>
        /// Supplies the report data used when report content is updated for a given index and
        /// artery type.
        /// </summary>
        void SetReportData(ReportData reportData);
    }
}
