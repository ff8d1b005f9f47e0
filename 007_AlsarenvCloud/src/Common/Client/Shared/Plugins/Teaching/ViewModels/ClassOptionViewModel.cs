/*
 * Presents one class as a selectable option, with 【id】name as its description plus student count,
 * creation time, and whether it has assistants or distributed exams. Update refreshes every shown
 * field except Id, which is fixed at construction. Each setter raises a change notification only
 * when the value differs, so an update with the same data notifies nothing.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ClassOptionViewModel : ViewModel
    {
        int _studentCount;
        DateTime _createTime;
        List<TeachingUserInfo> _assistants;
        bool _isContainAssistant;
        bool _isContainExam;
        public string Id { get; }
        public int StudentCount
        {
            get => _studentCount;
            set
            {
                if (_studentCount != value)
                {
                    _studentCount = value;
                    OnPropertyChanged(() => StudentCount);
                }
            }
        }
        public DateTime CreateTime
        {
            get => _createTime;
            set
            {
                if (_createTime != value)
                {
                    _createTime = value;
                    OnPropertyChanged(() => CreateTime);
                }
            }
        }
        public List<TeachingUserInfo> Assistants
        {
            get => _assistants;
            // Assigning the list raises no notification for Assistants itself. Instead it
            // recomputes IsContainAssistant, which is true only for a non-null list with at least
            // one entry, and that property notifies.
            set
            {
                if (_assistants != value)
                {
                    _assistants = value;
                    IsContainAssistant = _assistants != null && _assistants.Count > 0;
                }
            }
        }
        public bool IsContainAssistant
        {
            get => _isContainAssistant;
            set
            {
                if (_isContainAssistant != value)
                {
                    _isContainAssistant = value;
                    OnPropertyChanged(() => IsContainAssistant);
                }
            }
        }
        public bool IsContainExam
        {
            get => _isContainExam;
            set
            {
                if (_isContainExam != value)
                {
                    _isContainExam = value;
                    OnPropertyChanged(() => IsContainExam);
                }
            }
        }

        /// <summary>
        /// Assistants is not taken from the record, so IsContainAssistant stays false until the
        /// list is assigned separately; Update leaves it unchanged too.
        /// </summary>
        public ClassOptionViewModel(ClassInfo record)
        {
            Id = record.Id;
            Description = $"【{Id}】{record.Name}";
            CreateTime = record.CreateTime;
            CreateTime = record.CreateTime;
            StudentCount = record.StudentCount;
            // Any distribution record counts, so a count of 1 already sets IsContainExam.
            IsContainExam = record.DistributionRecordCount > 0;
        }

        public void Update(ClassInfo record)
        {
            Description = $"【{Id}】{record.Name}";
            CreateTime = record.CreateTime;
            CreateTime = record.CreateTime;
            StudentCount = record.StudentCount;
            IsContainExam = record.DistributionRecordCount > 0;
        }
    }
}
