/*
 * Modal page for creating or editing an exercise set. The set is stored as an exam paper flagged
 * as exercises, and its first subject holds the practice requirement. When the page is given an
 * existing exercises paper, the constructor prefills both fields and submit updates that paper;
 * otherwise _examPaper stays null and submit creates a new one. Submit first requires both fields
 * to be non-blank, then calls the teaching manager, then hands over to the base submit handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class AddExercisesViewModel : ModalPageViewModel, IAddExercisesViewModel
    {
        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uiManager;
        private ExamPaper _examPaper;
        private string _exercisesName;
        public string ExercisesName
        {
            get => _exercisesName;
            set
            {
                if (_exercisesName != value)
                {
                    _exercisesName = value;
                    OnPropertyChanged(() => ExercisesName);
                }
            }
        }

        private string _tracticeRequirement;
        public string PracticeRequirement
        {
            get => _tracticeRequirement;
            set
            {
                if (_tracticeRequirement != value)
                {
                    _tracticeRequirement = value;
                    OnPropertyChanged(() => PracticeRequirement);
                }
            }
        }

        public AddExercisesViewModel(ExamPaper examPaper = null)
        {
            // A paper whose IsExercises is false is ignored, so submit creates a new paper instead
            // of editing it.
            if (examPaper != null && examPaper.IsExercises)
            {
                _examPaper = examPaper;
                ExercisesName = examPaper.Name;
                // Only the first subject is shown; a paper with no subjects leaves the requirement
                // null.
                PracticeRequirement = examPaper.ExamSubjects.FirstOrDefault()?.Subject;
            }
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            // A blank field shows an "empty" hint built from the field's translated name and
            // returns before the base submit runs.
            if (string.IsNullOrWhiteSpace(_exercisesName))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("EmptyHintFormat"),TranslateHelper.Translate("ExercisesName")));
                return;
            }
            if (string.IsNullOrWhiteSpace(_tracticeRequirement))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("EmptyHintFormat"), TranslateHelper.Translate("PracticeRequirement")));
                return;
            }

            if (_examPaper == null)
            {
                // The new paper has one subject with a freshly generated id and the requirement as
                // its text, holding one item labelled "Exercises" worth 100. A null or blank
                // returned id shows no hint.
                var examPaperId = await _teachingManager.CreateExamPaper(_exercisesName, true, new List<ExamSubject>() { new ExamSubject(IdHelper.Generate<string>(), _tracticeRequirement, new List<ExamSubjectItem>() { new ExamSubjectItem("Exercises", 100) }) });
                if (!string.IsNullOrWhiteSpace(examPaperId))
                {
                    _uiManager.ShowHintMessage("CreateSuccess");
                }
            }
            else
            {
                // Only the first subject is edited in place, and then the whole subject list is
                // sent. A paper with no subjects isn't saved, and no hint appears.
                var currentExamSubject = _examPaper.ExamSubjects.FirstOrDefault();
                if (currentExamSubject != null)
                {
                    currentExamSubject.Subject = _tracticeRequirement;
                    bool success = await _teachingManager.UpdateExamPaper(_examPaper.Id, _exercisesName, _examPaper.ExamSubjects, true);
                    if (success)
                    {
                        _uiManager.ShowHintMessage("SaveSuccess");
                    }
                }
            }
            // This runs after a create or update attempt whether or not it succeeded; failed
            // validation returned earlier and skips it.
            base.OnExecuteSubmitCommand(o);
        }
    }
}
