/*
 * Selectable class entry that wraps a ClassInfo. It exposes a display description plus counts and
 * flags that raise change notifications. The constructor and Update copy the same fields from a
 * record, but Id is fixed at construction. Assistants is not taken from the record; setting it
 * recomputes IsContainAssistant.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ClassOptionViewModel : ViewModel
    {
        #region Private Fields
        private int _studentCount;
        private DateTime _createTime;
        private List<TeachingUserInfo> _assistants;
        private bool _isContainAssistant;
        private bool _isContainExam;
        #endregion

        #region Props
        /// <summary>
        /// Get-only, so Update replaces ClassInfo but keeps this id even if the new record's Id
        /// differs.
        /// </summary>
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
        /// <summary>
        /// Only assigning a different list reference recomputes IsContainAssistant, not changing
        /// the list's contents. A null or empty list gives false. This property raises no change
        /// notification of its own.
        /// </summary>
        public List<TeachingUserInfo> Assistants
        {
            get => _assistants;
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
        public ClassInfo ClassInfo { get; private set; }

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
        #endregion

        #region Ctor
        public ClassOptionViewModel(ClassInfo record)
        {
            ClassInfo = record;
            Id = record.Id;
            if (!string.IsNullOrEmpty(Id))
            {
                // With id A1 and name Math the text is 【A1】Math. A null or empty id drops the
                // prefix and leaves just Math.
                Description = $"【{Id}】{record.Name}";
            }
            else
            {
                Description = record.Name;
            }
            CreateTime = record.CreateTime;
            CreateTime = record.CreateTime;
            StudentCount = record.StudentCount;
            // True when at least one distribution record exists for the class.
            IsContainExam = record.DistributionRecordCount > 0;
        }
        #endregion

        /// <summary>
        /// Compares the name with the translated All text, so the result depends on the current
        /// language when it is read.
        /// </summary>
        public bool IsAll => ClassInfo.Name == TranslateHelper.Translate("All");

        public void Update(ClassInfo record)
        {
            ClassInfo = record;
            // Unlike the constructor, this always writes the bracketed prefix, so an empty Id
            // gives 【】Math.
            Description = $"【{Id}】{record.Name}";
            CreateTime = record.CreateTime;
            CreateTime = record.CreateTime;
            StudentCount = record.StudentCount;
            IsContainExam = record.DistributionRecordCount > 0;
        }
    }
}
