/*
 * Holds a work order as a local database record covering the appointment, source and state,
 * terminal and organization, patient identity and doctor. It owns private lists of exam packages
 * and medical histories that the class changes only through its Add and Remove methods. Packages
 * and MedicalHistories expose those lists as IEnumerable and carry IgnoreDataMember, so data
 * contract serialization skips them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class WorkOrder : LocalDbModelBase
    {
        public DateTime AppointmentTime { get; set; }

        public int Number { get; set; }

        public WorkOrderSource Source { get; set; }

        public WorkOrderState State { get; set; }

        public string TerminalId { get; set; }

        public string TerminalDesc { get; set; }

        public string OrganizationId { get; set; }

        public string OrganizationDesc { get; set; }

        public string IdentityCardId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime Birthday { get; set; }

        public GenderType GenderType { get; set; }

        public string DoctorId { get; set; }

        public DateTime CreateTime { get; set; }

        readonly List<ExamPackage> _examPackages = new List<ExamPackage>();

        readonly List<MedicalHistory> _medicalHistories = new List<MedicalHistory>();

        [IgnoreDataMember]
        public IEnumerable<ExamPackage> Packages { get => _examPackages; }

        [IgnoreDataMember]
        public IEnumerable<MedicalHistory> MedicalHistories => _medicalHistories;

        /// <summary>
        /// 初始化工單檔案
        /// </summary>
        public WorkOrder() : base()
        {
            // Birthday is set to DateTime.MinValue here, and the other DateTime properties keep
            // their default.
            this.Birthday = DateTime.MinValue;
        }

        /// <summary>
        /// 輔導包
        /// </summary>
        /// <param name="package">輔導包</param>
        public void AddPackage(ExamPackage package)
        {
            // Packages are matched by Id, so adding a package whose Id is already present does
            // nothing and the first instance stays; two packages with a null Id also count as a
            // match.
            var existExamPackage = _examPackages.FirstOrDefault(x => x.Id == package.Id);
            if (existExamPackage == null)
            {
                _examPackages.Add(package);
            }
        }

        /// <summary>
        /// Unlike AddPackage there is no duplicate check, so the same entry or the same Id can be
        /// added more than once.
        /// </summary>
        public void AddMedicalHistory(MedicalHistory medicalHistory)
        {
            _medicalHistories.Add(medicalHistory);
        }

        /// <summary>
        /// 移除輔導包
        /// </summary>
        public void RemovePackage(string packageId)
        {
            // Removes the first package with that Id; an Id that is not present leaves the list
            // unchanged.
            var existExamPackage = _examPackages.FirstOrDefault(x => x.Id == packageId);
            if (existExamPackage != null)
            {
                _examPackages.Remove(existExamPackage);
            }
        }

        public void RemoveMedicalHistory(string medicalHistoryId)
        {
            // Only the first entry with a matching Id is removed, so a duplicate added through
            // AddMedicalHistory stays in the list.
            var medicalHistory = _medicalHistories.FirstOrDefault(x => x.Id == medicalHistoryId);
            if (medicalHistory != null)
            {
                _medicalHistories.Remove(medicalHistory);
            }
        }
    }
}
