/*
 * Shows a case's patient details and lets the user reopen them for editing. The constructor copies
 * the fields of an ExamRecord into a PatientInfoStruct once. UpdatePatientCommand closes this
 * modal and opens a new-exam page that receives that same PatientInfoStruct object.
 */
using System;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class CaseInformationViewModel : ModalPageViewModel, ICaseInformationViewModel
    {
        public ButtonCommand UpdatePatientCommand { get; }

        public PatientInfoStruct PatientInfoStruct { get; }

        public bool IsLocalRecord { get; set; }
        public CaseInformationViewModel(ExamRecord examRecord)
        {
            Description = TranslateHelper.Translate("CaseInfo");
            ICreateNewExamManager manager = AppManager.Instance.GetManager<ICreateNewExamManager>();
            // The mapping is not one-to-one by name: gender comes from Male, phone from Mobile,
            // physician from ExamDoctor and medical history from PrelDiagnosis.
            PatientInfoStruct = new PatientInfoStruct() {
                 Id =examRecord.Id,
                PatientId = examRecord.PatientId,
                PatientName = examRecord.PatientName,
                PatientAge = examRecord.Age,
                PatientGender = examRecord.Male,
                PatientPhone = examRecord.Mobile,
                ExamPhysician = examRecord.ExamDoctor,
                MedicalHistory = examRecord.PrelDiagnosis,
                PatientBirthday = examRecord.Birthday,
                IsAutomaticForwarding = examRecord.IsAutomaticForwarding
            };
            UpdatePatientCommand = new ButtonCommand(new Action<object>(this.OnUpdatePatient), string.Empty, null);
        }

        private void OnUpdatePatient(object obj)
        {
            // The case page is closed before the edit page is shown.
            this.CloseCommand.Execute(null);
            // The CreateNewExamPageViewModel constructor builds its own struct with a new Id and
            // generated PatientId, but this initializer then replaces it, so the edit page works
            // on this record's Id and PatientId.
            CreateNewExamPageViewModel newExamPageViewModel = new CreateNewExamPageViewModel() { PatientInfoStruct = PatientInfoStruct, Description = TranslateHelper.Translate("EditCase") };
            AppManager.Instance.GetManager<IUIManager>().ShowPage<ICreateNewExamPageViewModel>(newExamPageViewModel, false, true, null);
        }
    }
}
