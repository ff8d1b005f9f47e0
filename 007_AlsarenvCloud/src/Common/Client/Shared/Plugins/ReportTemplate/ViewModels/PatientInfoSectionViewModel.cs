/*
 * Edits the patient information block of a report template. The block has twelve built-in fields,
 * any user-defined fields and a column count of 1 to 4 that defaults to 2. Every item is
 * subscribed to, so toggling any field's IsSelected calls UpdateReportTemplateInfo.
 * UpdateTemplateInfo then rebuilds the PatientInfoSection's list from the selected items. Update
 * does the reverse and loads selection, name and columns from a stored template. Dispose detaches
 * the handlers attached in CreateDefaultPatientInfos, AddNewPatientInfo and Update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    class PatientInfoSectionViewModel : SectionViewModelBase
    {
        private int _selectedDisplayColumn;

        public ObservableCollection<PatientInfoItemViewModel> PatientInfos { get; private set; }

        public IEnumerable<int> DisplayColumns { get; }

        public int SelectedDisplayColumn
        {
            get => _selectedDisplayColumn;
            set
            {
                if (_selectedDisplayColumn != value)
                {
                    _selectedDisplayColumn = value;
                    OnPropertyChanged(() => SelectedDisplayColumn);
                    UpdateReportTemplateInfo();
                }
            }
        }

        public ButtonCommand AddNewPatientInfoCommand { get; }

        public PatientInfoSectionViewModel(ReportTemplateInfo reportTemplateInfo)
            :base("PatientInformation", 1, reportTemplateInfo, ReportSectionType.PatientInfo)
        {
            DisplayColumns = new List<int> { 1, 2, 3, 4 };
            // The backing field is set directly so the property change and template update are not
            // fired before the item list exists.
            _selectedDisplayColumn = 2;
            CreateDefaultPatientInfos();
            AddNewPatientInfoCommand = new ButtonCommand(AddNewPatientInfo, "Added");
            UpdateTemplateInfo();
        }

        private void CreateDefaultPatientInfos()
        {
            PatientInfos = new ObservableCollection<PatientInfoItemViewModel>
            {
                new PatientInfoItemViewModel("NameWithoutColon", PatientInfoType.Name),
                new PatientInfoItemViewModel("PatientIdHeader", PatientInfoType.Id),
                new PatientInfoItemViewModel("AgeWithoutColon", PatientInfoType.Age),
                new PatientInfoItemViewModel("GenderWithoutColon", PatientInfoType.Gender),
                new PatientInfoItemViewModel("NationWithoutColon", PatientInfoType.Nation),
                new PatientInfoItemViewModel("ExamDateWithoutColon", PatientInfoType.ExamDate),
                new PatientInfoItemViewModel("LMPWithoutColon", PatientInfoType.LMP),
                new PatientInfoItemViewModel("GAWithoutColon", PatientInfoType.GA),
                new PatientInfoItemViewModel("EDDWithoutColon", PatientInfoType.EDD),
                new PatientInfoItemViewModel("PerformingPhysicianWithoutColon", PatientInfoType.PerfPhysician),
                new PatientInfoItemViewModel("ReferringPhysicianWithourtColon", PatientInfoType.RefPhysician),
                new PatientInfoItemViewModel("OperatorWithoutColon", PatientInfoType.Operator)
            };

            // Without this subscription, checking or unchecking a field would not reach the
            // template. Dispose unsubscribes the same handler.
            foreach (var item in PatientInfos)
            {
                item.PropertyChanged += OnPatientInfoItemPropertyChanged;
            }
        }

        private void AddNewPatientInfo(object name)
        {
            // A null argument, or one whose text is empty, is ignored. The same name can be added
            // twice, which yields two separate user-defined entries.
            if (!string.IsNullOrEmpty(name?.ToString()))
            {
                var item = new PatientInfoItemViewModel(name.ToString(), PatientInfoType.UserDefined);
                item.PropertyChanged += OnPatientInfoItemPropertyChanged;
                PatientInfos.Add(item);
            }
        }

        public override void Update(ReportTemplateInfo reportTemplateInfo)
        {
            IsReportTemplateInfoUpdated = true;

            ReportTemplateInfo = reportTemplateInfo;
            var patientInfoSection = reportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.PatientInfo) as PatientInfoSection;
            if (patientInfoSection != null)
            {
                Index = patientInfoSection.Index;
                IsEnabled = true;
                // Going through the property setter triggers a template update while the reload
                // flag is still raised.
                SelectedDisplayColumn = patientInfoSection.DisplayColumns;
                // A stored empty or null name means the title was hidden. DefaultName is restored
                // so the title text is not lost if the name is shown again.
                if (string.IsNullOrEmpty(patientInfoSection.Name))
                {
                    Name = DefaultName;
                    IsShowName = false;
                }
                else
                {
                    Name = patientInfoSection.Name;
                    IsShowName = true;
                }
                patientInfoSection.PatientInfos.ForEach(i =>
                {
                    // Built-in items match by type; UserDefined entries also match by name and are
                    // recreated here when missing.
                    var item = PatientInfos.FirstOrDefault(f => f.PatientInfoType == i.PatientInfoType && (i.PatientInfoType != PatientInfoType.UserDefined || f.Name == i.Name));
                    if (item == null && i.PatientInfoType == PatientInfoType.UserDefined)
                    {
                        item = new PatientInfoItemViewModel(i.Name, PatientInfoType.UserDefined);
                        item.PropertyChanged += OnPatientInfoItemPropertyChanged;
                        PatientInfos.Add(item);
                    }
                    if (item != null) item.IsSelected = true;
                });

                // Items absent from the stored section are cleared, so leftovers
                // from a previous template do not stay selected.
                foreach (var item in PatientInfos.Where(i => patientInfoSection.PatientInfos.All(p => p.PatientInfoType != i.PatientInfoType || (i.PatientInfoType == PatientInfoType.UserDefined && p.Name != i.Name))))
                {
                    item.IsSelected = false;
                }
            }
            else
            {
                IsEnabled = false;
                IsShowName = true;
                // The field is reset directly, without notifying bindings or updating the
                // template.
                _selectedDisplayColumn = 2;
                // ToList copies the matches first, because removing from PatientInfos while
                // enumerating the lazy Where query would throw InvalidOperationException. Handlers
                // are detached before removal so removed items no longer trigger updates.
                PatientInfos.Where(f => f.PatientInfoType == PatientInfoType.UserDefined).ToList().ForEach(p =>
                {
                    p.PropertyChanged -= OnPatientInfoItemPropertyChanged;
                    PatientInfos.Remove(p);
                });
                foreach (var item in PatientInfos)
                {
                    item.IsSelected = false;
                }
            }            

            IsReportTemplateInfoUpdated = false;
        }

        private void OnPatientInfoItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateReportTemplateInfo();
        }

        /// <summary>
        /// When enabled, the section is found or created and its list is replaced with a new one.
        /// That list holds the selected items in PatientInfos order, built-in fields first and then
        /// user-defined ones in the order they were added.
        /// </summary>
        protected override void UpdateTemplateInfo()
        {
            if (IsEnabled)
            {
                var patientInfo = ReportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.PatientInfo) as PatientInfoSection;
                if (patientInfo == null)
                {
                    patientInfo = new PatientInfoSection();
                    ReportTemplateInfo.Sections.Add(patientInfo);
                }

                patientInfo.DisplayColumns = SelectedDisplayColumn;
                patientInfo.Name = Name;
                // As in Update, a null stored name marks the title as hidden.
                if (!IsShowName)
                {
                    patientInfo.Name = null;
                }
                patientInfo.PatientInfos = PatientInfos.Where(i => i.IsSelected).Select(f => new PatientInfo
                {
                    PatientInfoType = f.PatientInfoType,
                    Name = f.Name
                }).ToList();
            }
            else
            {
                // Disabling removes every PatientInfo section from the template.
                ReportTemplateInfo.Sections.RemoveAll(t => t.SectionType == ReportSectionType.PatientInfo);
            }
        }

        /// <summary>
        /// Dispose detaches the handler from the items in the list at the time of the call.
        /// User-defined items removed earlier were already detached in Update.
        /// </summary>
        public override void Dispose()
        {
            foreach (var item in PatientInfos)
            {
                item.PropertyChanged -= OnPatientInfoItemPropertyChanged;
            }
        }
    }

    /// <summary>
    /// Holds one patient field. Its name and type are fixed at construction, and only its selection
    /// changes.
    /// </summary>
    class PatientInfoItemViewModel : ViewModel
    {
        private bool _isSelected;
        
        public string Name { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // PropertyChanged fires only when the value actually changes, so assigning the
                // current value does not make the section rebuild the template.
                if(value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public PatientInfoType PatientInfoType { get; }

        public PatientInfoItemViewModel(string name, PatientInfoType patientInfoType)
        {
            Name = name;
            PatientInfoType = patientInfoType;
        }
    }
}
