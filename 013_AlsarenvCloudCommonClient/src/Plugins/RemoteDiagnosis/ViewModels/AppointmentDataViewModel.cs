/*
 * Holds the editable fields of a remote-consultation appointment form and raises a property-change
 * notice only when a value really changes, so bound views refresh. The second constructor fills
 * the fields from a consultation record. Setting the birthday recomputes Age. Choosing a hospital
 * or an appointment date also raises an event, so listeners can react to the new selection. Before
 * submitting, CheckSubmit checks the required fields in a fixed order and puts a translated
 * message for the first gap into HintText.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
	public class AppointmentDataViewModel : ViewModel
	{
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

		private string _scanDoctor;

		private string _primaryHosptialName;

		/// <summary>
		/// Anchored at both ends, so it matches only strings of exactly eleven digits whose first
		/// digit is 1. Shorter, longer or non-digit input fails.
		/// </summary>
		private readonly Regex _phoneNumber = new Regex("^1[0-9]{10}$");

		public string Id { get; set; }

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name != value)
				{
					_name = value;
					OnPropertyChanged((() => Name));
				}
			}
		}

		public string Gender
		{
			get
			{
				return _gender;
			}
			set
			{
				if (_gender != value)
				{
					_gender = value;
					OnPropertyChanged((() => Gender));
				}
			}
		}

		public string Age
		{
			get
			{
				return _age;
			}
			set
			{
				if (_age != value)
				{
					_age = value;
					OnPropertyChanged((() => Age));
				}
			}
		}

		public string PatientId { get; set; }

		/// <summary>
		/// The birthday drives Age. Clearing it to null sets Age to "0" rather than leaving the old
		/// value.
		/// </summary>
		public DateTime? PatientBirthDay
		{
			get
			{
				return _patientBirthDay;
			}
			set
			{
				if (_patientBirthDay != value)
				{
					_patientBirthDay = value;
					// Age is recalculated before the birthday notice is raised, so a listener
					// reacting to PatientBirthDay already sees the matching Age.
					CalcAge();
					OnPropertyChanged((() => PatientBirthDay));
				}
			}
		}

		public string DeviceModel { get; set; }

		public string ContactInfo
		{
			get
			{
				return _contactInfo;
			}
			set
			{
				if (_contactInfo != value)
				{
					_contactInfo = value;
					OnPropertyChanged((() => ContactInfo));
				}
			}
		}

		public string History
		{
			get
			{
				return _history;
			}
			set
			{
				if (_history != value)
				{
					_history = value;
					OnPropertyChanged((() => History));
				}
			}
		}

		public string PrimaryDiagnosis
		{
			get
			{
				return _primaryDiagnosis;
			}
			set
			{
				if (_primaryDiagnosis != value)
				{
					_primaryDiagnosis = value;
					OnPropertyChanged((() => PrimaryDiagnosis));
				}
			}
		}

		public HospitalInfoViewModel SelectedHospital
		{
			get
			{
				return _selectedHospital;
			}
			set
			{
				if (_selectedHospital != value)
				{
					_selectedHospital = value;
					// The sender argument is the selected hospital's id, not this view model. It
					// is null when the selection is cleared. The event fires before the property
					// notice.
					this.HospitalChanged?.Invoke(_selectedHospital?.HospitalId, null);
					OnPropertyChanged((() => SelectedHospital));
				}
			}
		}

		public ExpertInfoViewModel SelectedExpert
		{
			get
			{
				return _selectedExpert;
			}
			set
			{
				if (_selectedExpert != value)
				{
					_selectedExpert = value;
					OnPropertyChanged((() => SelectedExpert));
				}
			}
		}

		public TerminalInfoViewModel SelectedTerminal
		{
			get
			{
				return _selectedTerminal;
			}
			set
			{
				if (_selectedTerminal != value)
				{
					_selectedTerminal = value;
					OnPropertyChanged((() => SelectedTerminal));
				}
			}
		}

		public DateTime AppointDate
		{
			get
			{
				return _appointDate;
			}
			set
			{
				if (_appointDate != value)
				{
					_appointDate = value;
					// Unlike HospitalChanged, this event passes the view model itself as sender
					// and carries no data. Listeners read AppointDate back from it.
					this.AppointDateChanged?.Invoke(this, EventArgs.Empty);
					OnPropertyChanged((() => AppointDate));
				}
			}
		}

		public string InspectionItem
		{
			get
			{
				return _inspectionItem;
			}
			set
			{
				if (_inspectionItem != value)
				{
					_inspectionItem = value;
					OnPropertyChanged((() => InspectionItem));
				}
			}
		}

		public string ScanDoctor
		{
			get
			{
				return _scanDoctor;
			}
			set
			{
				if (_scanDoctor != value)
				{
					_scanDoctor = value;
					OnPropertyChanged((() => ScanDoctor));
				}
			}
		}

		public string PrimaryHosptialName
		{
			get
			{
				return _primaryHosptialName;
			}
			set
			{
				if (_primaryHosptialName != value)
				{
					_primaryHosptialName = value;
					OnPropertyChanged((() => PrimaryHosptialName));
				}
			}
		}

		public string HintText
		{
			get
			{
				return _hintText;
			}
			set
			{
				if (_hintText != value)
				{
					_hintText = value;
					OnPropertyChanged((() => HintText));
				}
			}
		}

		public event EventHandler HospitalChanged;

		public event EventHandler AppointDateChanged;

		public AppointmentDataViewModel()
		{
		}

		/// <summary>
		/// Values go through the property setters, so change notices and AppointDateChanged fire
		/// during construction. HospitalChanged does not, because SelectedHospital is left unset.
		/// Gender holds the text form of the record's gender value. data.PrimaryHosptial is
		/// dereferenced, so it must not be null.
		/// </summary>
		public AppointmentDataViewModel(ConsultationRecord data)
		{
			Id = data.Id;
			Name = data.PatientName;
			Age = data.PatientAge;
			Gender = data.PatientGenderType.ToString();
			History = data.PatientPastHistory;
			PatientId = data.PatientID;
			ContactInfo = data.PatientContactInfo;
			PrimaryDiagnosis = data.PatientDiagnosis;
			AppointDate = data.AppointmentTime;
			InspectionItem = data.CheckPoint;
			ScanDoctor = data.ScanDoctor;
			DeviceModel = data.DeviceModel;
			PrimaryHosptialName = data.PrimaryHosptial.DisplayName;
			// A year of 1 is the year of DateTime's default value, and it is treated as "no
			// birthday". Otherwise the assignment runs CalcAge, which replaces the Age copied from
			// the record a few lines above.
			if (data.PatientBirthday.Year != 1)
			{
				PatientBirthDay = data.PatientBirthday;
			}
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, so the user sees one hint at
		/// a time. Reordering them changes which message appears first. An empty ScanDoctor reports
		/// the scan-physician format hint. Success clears HintText and returns true.
		/// </summary>
		public bool CheckSubmit()
		{
			if (string.IsNullOrEmpty(Name))
			{
				HintText = TranslateHelper.Translate("NameEmptyHint");
				return false;
			}
			if (string.IsNullOrEmpty(Gender))
			{
				HintText = TranslateHelper.Translate("GenderEmptyHint");
				return false;
			}
			if (string.IsNullOrEmpty(Age))
			{
				HintText = TranslateHelper.Translate("AgeEmptyHint");
				return false;
			}
			if (string.IsNullOrEmpty(ScanDoctor))
			{
				HintText = TranslateHelper.Translate("ScanPhysicianFormatWrongHint");
				return false;
			}
			if (string.IsNullOrEmpty(History))
			{
				HintText = TranslateHelper.Translate("HistoryEmptyHint");
				return false;
			}
			if (string.IsNullOrEmpty(PrimaryDiagnosis))
			{
				HintText = TranslateHelper.Translate("PrimaryDiagnosisEmptyHint");
				return false;
			}
			if (SelectedHospital == null)
			{
				HintText = TranslateHelper.Translate("AppointHospitalEmptyHint");
				return false;
			}
			if (string.IsNullOrEmpty(InspectionItem))
			{
				HintText = TranslateHelper.Translate("InspectionItemEmptyHint");
				return false;
			}
			if (SelectedTerminal == null)
			{
				HintText = TranslateHelper.Translate("DeviceModelEmptyHint");
				return false;
			}
			// An expert picked without an id is rejected the same way as no expert at all.
			if (SelectedExpert == null || SelectedExpert.ExpertId == null)
			{
				HintText = TranslateHelper.Translate("ExpertNullHint");
				return false;
			}
			HintText = string.Empty;
			return true;
		}

		/// <summary>
		/// Counts whole years between the birthday and the current local date. The year difference
		/// is reduced by one when this year's birthday month and day have not yet arrived. For
		/// example, a raw difference of 24 with the birthday still a day away gives "23". A
		/// birthday in the future gives a negative count, which is clamped to "0".
		/// </summary>
		private void CalcAge()
		{
			if (PatientBirthDay.HasValue)
			{
				DateTime now = DateTime.Now;
				DateTime birthDay = PatientBirthDay.Value;
				int years = now.Year - birthDay.Year;
				if (now.Month < birthDay.Month || (now.Month == birthDay.Month && now.Day < birthDay.Day))
				{
					years--;
				}
				Age = ((years < 0) ? "0" : years.ToString());
			}
			else
			{
				Age = "0";
			}
		}
	}
}
