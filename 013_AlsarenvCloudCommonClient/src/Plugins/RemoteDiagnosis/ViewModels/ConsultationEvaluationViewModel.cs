/*
 * Backs an evaluation view for a finished consultation, either as a new form or filled from
 * evaluations already saved. Three translated grade names form the choice list. Setting the
 * selected index maps it to a grade, the displayed text, and a flag for the unsatisfied case.
 * Submitting sends the grade and feedback through the remote diagnosis manager. On success it
 * reloads evaluations and marks the record as evaluated.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationEvaluationViewModel : ViewModel, IConsultationEvaluationViewModel
    {
        private IRemoteDiagnosisManager _remoteDiagnosisManager;
        private int _evaluationTypeSelectedIndex;
        private ConsultationRecord ConsultationRecord;

        public List<string> EvaluationType { get; }

        public bool IsEvaluationTypeUnsatisfied { get; set; }

        /// <summary>
        /// The mapping runs even when the value is unchanged: 0 gives Satisfied, 1 gives General,
        /// and any other value, such as 2 or -1, gives Unqualified with the unsatisfied flag set.
        /// EvaluationType must be filled before this setter runs, since it indexes the list. Only
        /// IsEvaluationTypeUnsatisfied raises a change notice here.
        /// </summary>
        public int EvaluationTypeSelectedIndex
        {
            get { return _evaluationTypeSelectedIndex; }
            set
            {
                if (value != _evaluationTypeSelectedIndex)
                {
                    _evaluationTypeSelectedIndex = value;
                }
                if (EvaluationTypeSelectedIndex == 0)
                {
                    SelectedEvaluationType = EvaluateGrade.Satisfied;
                    EvaluationTypeUI = EvaluationType[0];

                    IsEvaluationTypeUnsatisfied = false;
                    OnPropertyChanged (() => IsEvaluationTypeUnsatisfied);
                    return;
                }

                if (EvaluationTypeSelectedIndex == 1)
                {
                    SelectedEvaluationType = EvaluateGrade.General;
                    EvaluationTypeUI = EvaluationType[1];

                    IsEvaluationTypeUnsatisfied = false;
                    OnPropertyChanged (() => IsEvaluationTypeUnsatisfied);
                    return;
                }

                SelectedEvaluationType = EvaluateGrade.Unqualified;
                EvaluationTypeUI = EvaluationType[2];

                IsEvaluationTypeUnsatisfied = true;
                OnPropertyChanged (() => IsEvaluationTypeUnsatisfied);
            }
        }

        public EvaluateGrade SelectedEvaluationType { get; set; }

        public string EvaluationTypeUI { get; set; }

        public ButtonCommand SubmitBtn { get; }

        public string GeneralSituation { get; set; }

        public bool IfHasEvaluationsAlready { get; set; }

        public bool IsBusy { get; set; }

        public string Description { get; set; }

        public bool IsVisible { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// Creates the form for a new evaluation, starting on Satisfied. Only this constructor sets
        /// ConsultationRecord and SubmitBtn.
        /// </summary>
        public ConsultationEvaluationViewModel(ConsultationRecord consultationRecord)
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();

            ConsultationRecord = consultationRecord;
            SubmitBtn = new ButtonCommand(OnSubmit, "Commit");
            EvaluationType = new List<string>
            {
                TranslateHelper.Translate("Satisfied"),
                TranslateHelper.Translate("General2"),
                TranslateHelper.Translate("Poor")
            };
            EvaluationTypeSelectedIndex = 0;
            IfHasEvaluationsAlready = false;
            IsEvaluationTypeUnsatisfied = false;
        }

        /// <summary>
        /// Shows a saved evaluation. Only the first item is used, so the list must hold at least
        /// one. A grade other than Satisfied or General maps to index 2.
        /// </summary>
        public ConsultationEvaluationViewModel(List<ConsultationEvaluateClientMessage> consultationEvaluations)
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();

            EvaluationType = new List<string>
            {
                TranslateHelper.Translate("Satisfied"),
                TranslateHelper.Translate("General2"),
                TranslateHelper.Translate("Poor")
            };
            if (consultationEvaluations[0].EvaluateGrade == EvaluateGrade.Satisfied)
            {
                EvaluationTypeSelectedIndex = 0;
            }
            else if (consultationEvaluations[0].EvaluateGrade == EvaluateGrade.General)
            {
                EvaluationTypeSelectedIndex = 1;
            }
            else
            {
                EvaluationTypeSelectedIndex = 2;
            }
            GeneralSituation = consultationEvaluations[0].Feedback;
            IfHasEvaluationsAlready = true;
        }

        /// <summary>
        /// IfHasEvaluationsAlready is set as soon as the add succeeds. The record is marked as
        /// evaluated only if the following reload also returns true. Exceptions are logged, not
        /// rethrown.
        /// </summary>
        private async void OnSubmit(object obj)
        {
            try
            {
                if (await _remoteDiagnosisManager.AddConsultationEvaluate (ConsultationRecord.Id, SelectedEvaluationType, GeneralSituation))
                {
                    IfHasEvaluationsAlready = true;
                    if (await _remoteDiagnosisManager.GetEvaluations())
                    {
                        _remoteDiagnosisManager.ChangeEvaluationType(true, ConsultationRecord.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Submit evaluation failed:{ex}");
            }
        }

        /// <summary>
        /// Leaving is always allowed.
        /// </summary>
        public bool CanLeave()
        {
            return true;
        }

        public void Dispose()
        {
        }

        public event EventHandler ClosedRequest;
    }
}
