/*
 * Drives a modal dialog for an exercise, stored as an exam paper flagged IsExercises with a single
 * subject whose text is the practice requirement. Without a paper to edit, submitting creates one
 * with that subject and one item named Exercises worth 100. With a paper, it rewrites the first
 * subject's text and sends the paper's existing subjects back as an update.
 */
using System.Linq;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class AddExercisesViewModel : ModalPageViewModel, IAddExercisesViewModel
    {
        private readonly ITeachingManager _teachingManager;

        private readonly IUIManager _uiManager;

        /// <summary>
        /// Set only when the constructor receives a paper whose IsExercises is true; null means
        /// submit creates a new paper.
        /// </summary>
        private ExamPaper _examPaper;

        private string _exercisesName;

        private string _tracticeRequirement;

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
            // A paper that is not an exercise is ignored, leaving the dialog in create mode with
            // empty fields.
            if (examPaper != null && examPaper.IsExercises)
            {
                _examPaper = examPaper;
                ExercisesName = examPaper.Name;
                PracticeRequirement = examPaper.ExamSubjects.FirstOrDefault()?.Subject;
            }

            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            // Validates through the backing fields, which the property setters keep in sync; an
            // empty or whitespace value shows the EmptyHintFormat message filled with the field's
            // translated label.
            if (string.IsNullOrWhiteSpace(_exercisesName))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("EmptyHintFormat"), TranslateHelper.Translate("ExercisesName")));
                return;
            }

            if (string.IsNullOrWhiteSpace(_tracticeRequirement))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("EmptyHintFormat"), TranslateHelper.Translate("PracticeRequirement")));
                return;
            }

            if (_examPaper == null)
            {
                if (!string.IsNullOrWhiteSpace(await _teachingManager.CreateExamPaper(_exercisesName, true, new List<ExamSubject>
                    {
                        new ExamSubject(IdHelper.Generate<string>(), _tracticeRequirement, new List<ExamSubjectItem>
                        {
                            new ExamSubjectItem("Exercises", 100)
                        })
                    })))
                {
                    _uiManager.ShowHintMessage("CreateSuccess");
                }
            }
            else
            {
                // The first subject is changed in place on _examPaper, so the edit stays in that
                // object even if the update fails; a paper with no subjects sends nothing.
                var examSubject = _examPaper.ExamSubjects.FirstOrDefault();
                if (examSubject != null)
                {
                    examSubject.Subject = _tracticeRequirement;
                    if (await _teachingManager.UpdateExamPaper(_examPaper.Id, _exercisesName, _examPaper.ExamSubjects, true))
                    {
                        _uiManager.ShowHintMessage("SaveSuccess");
                    }
                }
            }

            // Reached after both branches whatever the manager returned, so the dialog submits
            // even when nothing was saved.
            base.OnExecuteSubmitCommand(o);
        }
    }
}
