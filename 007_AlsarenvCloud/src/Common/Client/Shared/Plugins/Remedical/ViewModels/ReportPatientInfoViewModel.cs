/*
 * Presents a report's patient and physician fields as display strings, each prefixed with a
 * translated label. The constructor pushes values from ReportInfo through the setters, which store
 * them raw. The getters prepend the label each time they are read, so the stored fields never
 * contain the label. When the report has no patient info, ID, age and date are empty, and name and
 * gender show the translated "NoValue". A null report leaves every field null, so each getter
 * returns its label alone.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ReportPatientInfoViewModel:ViewModel
    {
        #region Private Memebers

        private string _patientId;
        private string _patientName;
        private string _age;
        private string _gender;
        private string _examDate;
        private string _performingPhysician;
        private string _referringPhysician;
        private string _operatorPhysician;
        #endregion
        #region Public Properties

        public string PatientId
        {
            // Getter concatenates label and raw value: if "PatientID" translates to "ID:" and the
            // stored id is "A17", it returns "ID:A17"; a null stored id yields just "ID:".
            get { return TranslateHelper.Translate("PatientID") + this._patientId; }
            set
            {
                // Compares against the raw field, not the prefixed getter result, so assigning the
                // same raw value raises no change notification.
                if (this._patientId == value)
                {
                    return;
                }
                this._patientId = value;
                this.OnPropertyChanged(() => this.PatientId);
            }
        }

        public string PatientName
        {
            get { return TranslateHelper.Translate("Name")+this._patientName; }
            set
            {
                if (this._patientName == value)
                {
                    return;
                }
                this._patientName = value;
                this.OnPropertyChanged(() => this.PatientName);
            }
        }

        public string Age
        {
            get {  return TranslateHelper.Translate("Age") + this._age; }
            set
            {
                if (this._age == value)
                {
                    return;
                }
                this._age = value;
                this.OnPropertyChanged(() => this.Age);
            }
        }

        public string Gender
        {
            get {  return TranslateHelper.Translate("Gender") + this._gender; }
            set
            {
                if (this._gender == value)
                {
                    return;
                }
                this._gender = value;
                this.OnPropertyChanged(() => this.Gender);
            }
        }

        public string ExamDate
        {
            get {  return TranslateHelper.Translate("ExamDate") + this._examDate; }
            set
            {
                if (this._examDate == value)
                {
                    return;
                }
                this._examDate = value;
                this.OnPropertyChanged(() => this.ExamDate);
            }
        }
        public string PerformingPhysician
        {
            get { return TranslateHelper.Translate("PerformingPhysician") + this._performingPhysician; }
            set
            {
                if (this._performingPhysician == value)
                {
                    return;
                }
                this._performingPhysician = value;
                this.OnPropertyChanged(() => this.PerformingPhysician);
            }
        }

        public string ReferringPhysician
        {
            get { return TranslateHelper.Translate("ReferringPhysician") + this._referringPhysician; }
            set
            {
                if (this._referringPhysician == value)
                {
                    return;
                }
                this._referringPhysician = value;
                this.OnPropertyChanged(() => this.ReferringPhysician);
            }
        }


        public string OperatorPhysician
        {
            get { return TranslateHelper.Translate("Operator") + this._operatorPhysician; }
            set
            {
                if (this._operatorPhysician == value)
                {
                    return;
                }
                this._operatorPhysician = value;
                this.OnPropertyChanged(() => this.OperatorPhysician);
            }
        }

        #endregion

        /// <summary>
        /// Returns at once on a null report, so no setter runs and no notification is raised.
        /// </summary>
        public ReportPatientInfoViewModel(ReportInfo report)
        {

            if (report == null)
            {
                return;
            }
            if (report.PatientInfo != null)
            {
                this.PatientId    = report.PatientInfo?.PatientId;
                this.PatientName =
                    GetPatientName(report.PatientInfo?.FirstName, report.PatientInfo?.LastName);
                this.Age          = report.Age.ToString();
                this.Gender     = GetGender(report.PatientInfo?.IsMale);
                // In a .NET custom format the '/' is the current culture's date separator, so the
                // output uses slashes only where that culture's separator is a slash.
                this.ExamDate   = report.ExamDate.ToString("yyyy/MM/dd");
            }
            else
            {
                this.PatientId    = string.Empty;
                this.PatientName = TranslateHelper.Translate("NoValue");
                this.Age          = string.Empty;
                this.Gender     = TranslateHelper.Translate("NoValue");
                this.ExamDate   = string.Empty;
            }
            // Physician fields are assigned outside the patient-info check, so they are set
            // whenever the report is non-null, even without patient info.
            this.ReferringPhysician   = report.ReferringPhysician;
            this.PerformingPhysician = report.PerformingPhysician;
            this.OperatorPhysician     = report.OperatorPhysician;
        }


        /// <summary>
        /// Returns NoValue only when both parts are blank; otherwise it joins them with no
        /// separator. It gives first+last when CurrentLanguage is exactly "English", else
        /// last+first: first "X", last "Y" gives "XY" or "YX". A null part adds nothing to the
        /// result.
        /// </summary>
        private string GetPatientName(string firstName, string lastName)
        {
            if (string.IsNullOrWhiteSpace(firstName) && string.IsNullOrWhiteSpace(lastName))
            {
                return TranslateHelper.Translate("NoValue");
            }
            return TranslateHelper.CurrentLanguage.Equals("English") ? firstName + lastName : lastName + firstName;
        }

        /// <summary>
        /// null maps to NoValue, true to the translated "Male", false to the translated "Female".
        /// </summary>
        private string GetGender(bool? isMale)
        {
            if (!isMale.HasValue)
            {
                return TranslateHelper.Translate("NoValue");
            }
            return isMale.Value ? TranslateHelper.Translate("Male") : TranslateHelper.Translate("Female");
        }

        /// <summary>
        /// Builds the same label-plus-value string that the property getters build inline.
        /// </summary>
        private string GetFormatedText(string name, string value)
        {
            return TranslateHelper.Translate(name) + value;
        }
    }

}
