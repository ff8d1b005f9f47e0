/*
 * Models a work order with patient, terminal and organization details, plus its attached exam
 * packages and medical histories. Both lists are private and exposed only as sequences, so changes
 * go through the add and remove methods. Packages are de-duplicated by Id; histories are not. Each
 * ExamPackage likewise owns its ExamItem list and stamps its own Id onto every item added.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class WorkOrder : LocalDbModelBase
    {
        private readonly List<ExamPackage> _examPackages;

        private readonly List<MedicalHistory> _medicalHistories;

        public System.DateTime AppointmentTime { get; set; }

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

        public System.DateTime Birthday { get; set; }

        public GenderType GenderType { get; set; }

        public string DoctorId { get; set; }

        public System.DateTime CreateTime { get; set; }

        /// <summary>
        /// IgnoreDataMember excludes both sequences from data-contract serialization.
        /// </summary>
        [IgnoreDataMember] public IEnumerable<ExamPackage> Packages => _examPackages;

        [IgnoreDataMember] public IEnumerable<MedicalHistory> MedicalHistories => _medicalHistories;


        public WorkOrder()
        {
            _examPackages = new List<ExamPackage>();
            _medicalHistories = new List<MedicalHistory>();
            Birthday = System.DateTime.MinValue;
        }

        /// <summary>
        /// Adds the package only if none with the same Id is present. Adding Ids "a", "a", "b"
        /// keeps two packages, and the later "a" is dropped, not merged.
        /// </summary>
        public void AddPackage(ExamPackage package)
        {
            var existExamPackage = _examPackages.FirstOrDefault(x => x.Id == package.Id);

            if (existExamPackage == null)
            {
                _examPackages.Add(package);
            }
        }

        /// <summary>
        /// There is no duplicate check, so the same history added twice appears twice.
        /// </summary>
        public void AddMedicalHistory(MedicalHistory medicalHistory)
        {
            _medicalHistories.Add(medicalHistory);
        }

        /// <summary>
        /// Removes the first package with that Id; an unknown Id does nothing.
        /// </summary>
        public void RemovePackage(string packageId)
        {
            var existExamPackage = _examPackages.FirstOrDefault(x => x.Id == packageId);
            if (existExamPackage != null)
            {
                _examPackages.Remove(existExamPackage);
            }
        }

        /// <summary>
        /// Uses the same lookup as RemovePackage, for histories. When duplicates exist, only the
        /// first match is removed.
        /// </summary>
        public void RemoveMedicalHistory(string medicalHistoryId)
        {
            var medicalHistory = _medicalHistories.FirstOrDefault(x => x.Id == medicalHistoryId);
            if (medicalHistory != null)
            {
                _medicalHistories.Remove(medicalHistory);
            }
        }
    }

    public class MedicalHistory : LocalDbModelBase
    {
        public string Description { get; set; }
        public System.DateTime CreateTime { get; set; }

        public System.DateTime UpdateTime { get; set; }
    }

    public class ExamPackage : LocalDbModelBase
    {
        private List<ExamItem> _examItems;

        public string WorkOrderId { get; set; }

        public string Description { get; set; }

        public string OrganizationId { get; set; }

        public IEnumerable<ExamItem> Items => _examItems;

        public ExamPackage()
        {
            _examItems = new List<ExamItem>();
        }

        /// <summary>
        /// Copies this package's current Id into the item when it is added, so set Id before adding
        /// items. Items added before a later Id change keep the old value.
        /// </summary>
        public void AddExamItem(ExamItem examItem)
        {
            examItem.PackageId = Id;
            _examItems.Add(examItem);
        }
    }

    public class ExamItem : LocalDbModelBase
    {
        public string PackageId { get; set; }

        public string Description { get; set; }
    }
}
