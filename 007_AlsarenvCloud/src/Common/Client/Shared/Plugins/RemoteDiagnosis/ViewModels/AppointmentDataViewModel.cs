/*
 * Holds the editable fields of one appointment form, raising a property change whenever a
 * notifying property receives a different value, and validates them before submit. It is filled
 * either empty or from a ConsultationRecord, and setting the birthday recomputes Age. Changing the
 * selected hospital raises HospitalChanged so the owning page can reload experts. CheckSubmit
 * reports the first invalid field through HintText.
 */
using System;
using System.Text.RegularExpressions;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class AppointmentDataViewModel : ViewModel
    {
        /// <summary>
        /// Accepts exactly 11 digits starting with 1: "12345678901" passes, while a 10-digit
        /// string, spaces, dashes or a leading plus sign fail.
        /// </summary>
        private readonly Regex _phoneNumber = new Regex("^1[0-9]{10}$");

        private string _name;
        private string _gender;
        private string _age;
        private string _history;
        private string _primaryDiagnosis;
        private HospitalInfoViewModel _selectedHospital;
        private ExpertInfoViewModel _selectedExpert;
        private TerminalInfoViewModel _selectedTerminal;
        private string _inspectionItem;
        private DateTime _appointDate;
        private DateTime? _patientBirthDay;
        private string _contactInfo;
        private string _hintText;

        /// <summary>
        /// Raised by the SelectedHospital setter before its own property change notification, so
        /// handlers run first.
        /// </summary>
        public event EventHandler HospitalChanged;
        /// <summary>
        /// Not set by the parameterless constructor, so it stays null for new appointments; the
        /// page requires it to be non-empty when updating.
        /// </summary>
        public string Id { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }
        public string Gender
        {
            get { return _gender; }
            set
            {
                if (_gender != value)
                {
                    _gender = value;
                    OnPropertyChanged(() => Gender);
                }
            }
        }
        public string Age
        {
            get { return _age; }
            set
            {
                if (_age != value)
                {
                    _age = value;
                    OnPropertyChanged(() => Age);
                }
            }
        }
        /// <summary>
        /// PatientId and DeviceModel are plain properties, so changing them raises no notification.
        /// </summary>
        public string PatientId { get; set; }

        public DateTime? PatientBirthDay
        {
            get { return _patientBirthDay; }
            set
            {
                if (_patientBirthDay != value)
                {
                    _patientBirthDay = value;
                    // Age is recomputed, with its own notification, before the PatientBirthDay
                    // notification is raised.
                    CalcAge();
                    OnPropertyChanged(() => PatientBirthDay);
                }
            }
        }
        public string DeviceModel { get; set; }
        public string ContactInfo
        {
            get { return _contactInfo; }
            set
            {
                if (_contactInfo != value)
                {
                    _contactInfo = value;
                    OnPropertyChanged(() => ContactInfo);
                }
            }
        }
        public string History
        {
            get { return _history; }
            set
            {
                if (_history != value)
                {
                    _history = value;
                    OnPropertyChanged(() => History);
                }
            }
        }
        public string PrimaryDiagnosis
        {
            get { return _primaryDiagnosis; }
            set
            {
                if (_primaryDiagnosis != value)
                {
                    _primaryDiagnosis = value;
                    OnPropertyChanged(() => PrimaryDiagnosis);
                }
            }
        }
        public HospitalInfoViewModel SelectedHospital
        {
            get { return _selectedHospital; }
            set
            {
                if (_selectedHospital != value)
                {
                    _selectedHospital = value;
                    // The hospital Id is passed as the event sender; it is null when the
                    // selection is cleared.
                    HospitalChanged?.Invoke(_selectedHospital?.HospitalId, null);
                    OnPropertyChanged(() => SelectedHospital);
                }
            }
        }
        public ExpertInfoViewModel SelectedExpert
        {
            get { return _selectedExpert; }
            set
            {
                if (_selectedExpert != value)
                {
                    _selectedExpert = value;
                    OnPropertyChanged(() => SelectedExpert);
                }
            }
        }
        public TerminalInfoViewModel SelectedTerminal
        {
            get => _selectedTerminal;
            set
            {
                if (_selectedTerminal != value)
                {
                    _selectedTerminal = value;
                    OnPropertyChanged(() => SelectedTerminal);
                }
            }
        }
        public DateTime AppointDate
        {
            get { return _appointDate; }
            set
            {
                if (_appointDate != value)
                {
                    _appointDate = value;
                    OnPropertyChanged(() => AppointDate);
                }
            }
        }
        public string InspectionItem
        {
            get { return _inspectionItem; }
            set
            {
                if (_inspectionItem != value)
                {
                    _inspectionItem = value;
                    OnPropertyChanged(() => InspectionItem);
                }
            }
        }
        public string HintText
        {
            get { return _hintText; }
            set
            {
                if (_hintText != value)
                {
                    _hintText = value;
                    OnPropertyChanged(()=> HintText);
                }
            }
        }

        public AppointmentDataViewModel()
        {

        }
        /// <summary>
        /// Copies the record into the notifying properties; Id, PatientId and DeviceModel are set
        /// directly.
        /// </summary>
        public AppointmentDataViewModel(ConsultationRecord data)
        {
            Id = data.Id;
            Name = data.PatientName;
            Age = data.PatientAge;
            // Gives the enum member name, which matches the page's "Male" and "Female" choices
            // when the members carry those names.
            Gender = data.PatientGenderType.ToString();
            History = data.PatientPastHistory;
            PatientId = data.PatientID;
            ContactInfo = data.PatientContactInfo;
            PrimaryDiagnosis = data.PatientDiagnosis;
            AppointDate = data.AppointmentTime;
            InspectionItem = data.CheckPoint;
            DeviceModel = data.DeviceModel;
            // A birthday in year 1, the value of default(DateTime), is treated as not set. A real
            // birthday replaces the Age copied above with one computed from it.
            if (data.PatientBirthday.Year != 1)
            {
                PatientBirthDay = data.PatientBirthday;
            }
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, putting its
        /// translated hint in HintText; when all checks pass, HintText is cleared. PatientId,
        /// DeviceModel, birthday and expert are not checked.
        /// </summary>
        public bool CheckSubmit()
        {
            if (string.IsNullOrEmpty(Name))
            {
                HintText = "NameEmptyHint".Translate();
                return false;
            }
            
            if (string.IsNullOrEmpty(Gender))
            {
                HintText = "GenderEmptyHint".Translate();
                return false;
            }
            
            if (string.IsNullOrEmpty(Age))
            {
                HintText = "AgeEmptyHint".Translate();
                return false;
            }
            
            if (string.IsNullOrEmpty(ContactInfo))
            {
                HintText = "ContactInfoEmptyHint".Translate();
                return false;
            }

            // Reached only with a non-empty value, since the empty case has already returned.
            if(!_phoneNumber.IsMatch(ContactInfo))
            {
                HintText = "ContactInfoFormatWrongHint".Translate();
                return false;
            }

            if (string.IsNullOrEmpty(History))
            {
                HintText = "HistoryEmptyHint".Translate();
                return false;
            }
            
            if (string.IsNullOrEmpty(PrimaryDiagnosis))
            {
                HintText = "PrimaryDiagnosisEmptyHint".Translate();
                return false;
            }
            
            if (SelectedHospital == null)
            {
                HintText = "AppointHospitalEmptyHint".Translate();
                return false;
            }
            
            if (string.IsNullOrEmpty(InspectionItem))
            {
                HintText = "InspectionItemEmptyHint".Translate();
                return false;
            }
            
            // A missing terminal is reported with the device model hint key.
            if (SelectedTerminal == null)
            {
                HintText = "DeviceModelEmptyHint".Translate();
                return false;
            }

            HintText = string.Empty;
            return true;
        }

        /// <summary>
        /// Counts full years. For example, if the year difference is 24 but today is 10 March and
        /// the birthday is 15 March, the birthday has not yet come this year, so the age is 23.
        /// </summary>
        private void CalcAge()
        {
            if (PatientBirthDay.HasValue)
            {
                var now = DateTime.Now;
                var birthday = PatientBirthDay.Value;
                int age = now.Year - birthday.Year;
                if (now.Month < birthday.Month || (now.Month == birthday.Month && now.Day < birthday.Day))
                    age--;

                // A birthday in the future gives a negative count, which is shown as "0"; clearing
                // the birthday also sets "0".
                Age = age < 0 ? "0" : age.ToString();
            }
            else
            {
                Age = "0";
            }
        }
    }
}
