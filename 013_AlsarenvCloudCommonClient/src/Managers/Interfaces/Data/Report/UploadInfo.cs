/*
 * Report upload job that can be stored as a file. Id, patient name, terminal data IDs,
 * NewReportInfo and UploadState are serialized. The report lists and report data marked
 * IgnoreDataMember exist only at runtime. GetExamRecordId picks the examination record ID from the
 * report source that matches the job's origin.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    [DataContract]
    public class UploadInfo : IFileStorage
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember] 
        public string PatientFullName { get; set; }

        /// <summary>
        /// 本人检查终端列表Id
        /// </summary>
        [DataMember] 
        public List<string> TerminalDataIds { get; set; }

        [DataMember] 
        public ReportInfo NewReportInfo { get; set; }
        
        [IgnoreDataMember] 
        public List<ReportInfo> NewReportInfos { get; set; }

        [DataMember] 
        public UploadState UploadState { get; set; }
        
        [IgnoreDataMember]
        public ReportData ReportData { get; set; }
        
        [IgnoreDataMember]
        public List<ReportData> ReportDatas { get; set; }
        
        /// <summary>
        /// Has no DataMember attribute, so under the data contract it is not saved and reads false
        /// after loading.
        /// </summary>
        public bool IsFromAIEdit { get; set; }

        public UploadInfo()
        {
            TerminalDataIds = new List<string>();
            // New jobs start out waiting for report upload.
            UploadState = UploadState.ReportWaitForUpload;
            // Runtime-only collections start empty so that the ID lookup and callers can use them
            // without a null check.
            ReportDatas = new List<ReportData>();
            NewReportInfos = new List<ReportInfo>();
        }

        /// <summary>
        /// For AI-edited jobs, tries the RecordId element of the first NewReportInfos entry first;
        /// if that is missing, falls back to NewReportInfo; returns an empty string when neither
        /// has one.
        /// </summary>
        public string GetExamRecordId()
        {
            if (IsFromAIEdit && NewReportInfos.FirstOrDefault() != null && NewReportInfos.FirstOrDefault().ElementValues.TryGetValue(ElementTag.RecordId, out var recordIdValueFromAi))
            {
                return recordIdValueFromAi.GetValue().ToString();
            }
            if (NewReportInfo == null)
            {
                return string.Empty;
            }
            if (NewReportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out var recordIdValue))
            {
                return recordIdValue.GetValue().ToString();
            }
            return string.Empty;
        }

    }
}
