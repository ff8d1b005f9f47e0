/*
 * Backs the form for entering a new exam's patient data, or editing existing data when a caller
 * replaces PatientInfoStruct. The constructor creates a fresh struct with a generated Id, the
 * creation time, a suggested patient id and forwarding turned on. SavePatientCommand validates the
 * fields, reports the first problem through HintText, updates the MaxPatientId setting when the
 * suggested id was kept, passes the struct to the exam manager and then submits the modal.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    internal class CreateNewExamPageViewModel : ModalPageViewModel, ICreateNewExamPageViewModel
    {
        /// <summary>
        /// Accepts exactly eleven digits whose first digit is 1, with no other characters.
        /// </summary>
        private readonly Regex _phoneNumber = new Regex("^1[0-9]{10}$");
        private ICreateNewExamManager createNewExamManager;
        private readonly ISystemManager _systemManager;
        private string _hintText;

        public PatientInfoStruct PatientInfoStruct { get; set; }

        public ObservableCollection<string> GenderSource { get; set; }

        public DateTime SelectStartDate { get; set; }

        public ICommand SavePatientCommand { get; set; }

        public string HintText
        {
            get { return _hintText; }
            set
            {
                if (_hintText != value)
                {
                    _hintText = value;
                    OnPropertyChanged(() => HintText);
                }
            }
        }

        public CreateNewExamPageViewModel()
        {
            SavePatientCommand = new ButtonCommand(SavePatientInfo);
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            createNewExamManager = AppManager.Instance.GetManager<ICreateNewExamManager>();
            // Removing the dashes from the GUID and upper-casing it gives 32 uppercase hex
            // characters.
            PatientInfoStruct = new PatientInfoStruct() { Id = Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper(), CreateTime = DateTime.Now,PatientId= GetPatientId(), IsAutomaticForwarding = true };
            GenderSource = new ObservableCollection<string>();
            // Date part only, so the time is midnight of the current day.
            SelectStartDate = DateTime.Now.Date;
            InitGender();
        }


        /// <summary>
        /// Same date-plus-counter scheme as the case page, but it uses its own MaxPatientId
        /// setting, so the two counters advance independently.
        /// </summary>
        private string GetPatientId()
        {
            string maxPatientId = _systemManager.GetParameter<StringParameter>("MaxPatientId")?.Value;
            var index = 1;
            var value = SpliceString(index);
            var maxvalue = Convert.ToInt64(string.IsNullOrEmpty(maxPatientId) ? "0": maxPatientId);
            var cnt = Convert.ToInt64(value);
            while (maxvalue>= cnt)
            {
                if (cnt>= Convert.ToInt64(SpliceString(999)))
                {
                    value = SpliceString(1);
                    break;
                }
                else
                {
                    index++;
                    value = SpliceString(index);
                    cnt = Convert.ToInt64(value);
                }
            }
            return value;
        }

        private string SpliceString(int index) =>
            $"{DateTime.Now.ToString("yyyyMMdd")}{string.Format("{0:D3}", index)}";

        private void InitGender()
        {
            // Stored as untranslated fixed strings, and PatientGender is checked only for being
            // empty.
            GenderSource.Add("Male");
            GenderSource.Add("Female");
        }

        /// <summary>
        /// Order of checks: id, name, gender, phone, age. Phone is optional and is only
        /// format-checked when non-blank. Id, name, phone and age are trimmed for the checks, but
        /// gender is not.
        /// </summary>
        private void SavePatientInfo(object obj)
        {
            if (string.IsNullOrEmpty(PatientInfoStruct.PatientId?.Trim()))
            {
                //寻查者身份证号为空
                HintText = TranslateHelper.Translate("IdEmptyHint");
                return;
            }
            if (string.IsNullOrEmpty(PatientInfoStruct.PatientName?.Trim()))
            {
                //寻查者名字为空
                HintText = TranslateHelper.Translate("NameEmptyHint");
                return;
            }
            if (string.IsNullOrEmpty(PatientInfoStruct.PatientGender))
            {
                //寻查者性别为空
                HintText = TranslateHelper.Translate("GenderEmptyHint");
                return;
            }
            if (!string.IsNullOrEmpty(PatientInfoStruct.PatientPhone?.Trim()))
            {
                if (!_phoneNumber.IsMatch(PatientInfoStruct.PatientPhone.Trim()))
                {
                    //联系方式格式为 11 位数字，第 1 位固定为 1
                    HintText = TranslateHelper.Translate("ContactInfoFormatWrongHint");
                    return;
                }
            }
            if (string.IsNullOrEmpty(PatientInfoStruct.PatientAge?.Trim()))
            {
                //寻查者年龄为空
                HintText = TranslateHelper.Translate("AgeEmptyHint");
                return;
            }
            // Reaching this point clears any earlier hint.
            HintText = string.Empty;
            StringParameter sp = _systemManager.GetParameter<StringParameter>("MaxPatientId");
            if (sp == null)
            {
                sp = new StringParameter() { Name = "MaxPatientId" };
                _systemManager.AddServerItemParameter(sp);
            }
            // Compares the trimmed id but stores the value as entered.
            if (PatientInfoStruct.PatientId?.Trim() == GetPatientId())
            {
                sp.Value = PatientInfoStruct.PatientId;
            }
            _systemManager.SaveUserSetting();
            createNewExamManager.AddPatientInfoData(PatientInfoStruct);
            // The struct is handed to the manager before the base submit completes the modal.
            base.OnExecuteSubmitCommand(null);
        }
    }
}
