/*
 * Wraps an exam record as a read-only list row. Every field is copied once in the constructor, and
 * the patient id and name are passed through ExamDataViewModel.GetPatientInfoByUserPermission with
 * the matching permission flag. The row therefore shows only what the current user may see.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Core;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ExamRecordItem
    {
        /// <summary>
        /// 检查记录
        /// </summary>
        public ExamRecord ExamRecord { get; }

        /// <summary>
        /// 病人Id
        /// </summary>
        public string PatientId { get; }

        /// <summary>
        /// 病人姓名
        /// </summary>
        public string PatientName { get; }

        /// <summary>
        /// 来源描述
        /// </summary>
        public string WhereFrom { get; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; }

        public ExamRecordItem(ExamRecord examRecord)
        {
            ExamRecord = examRecord;
            // The permission check runs once here, so a later change of the user's permissions
            // does not alter an existing row. A null examRecord fails at this first member access.
            PatientId = ExamDataViewModel.GetPatientInfoByUserPermission(examRecord.PatientId,
                (int) PatientViewPermission.PatientID);
            PatientName = ExamDataViewModel.GetPatientInfoByUserPermission(examRecord.PatientName,
                (int) PatientViewPermission.PatientName);
            WhereFrom = examRecord.WhereFrom;
            CreateTime = examRecord.CreateTime;
        }
    }
}
