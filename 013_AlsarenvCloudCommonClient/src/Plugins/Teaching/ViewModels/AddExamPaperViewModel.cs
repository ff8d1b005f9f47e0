/*
 * Drives a modal dialog for creating or editing an exam paper made of named subjects, each holding
 * named, scored items. Submitting runs the checks in OnExecuteSubmitCommand in order and stops at
 * the first failure with a translated hint. If all checks pass, CreateExamPaper starts the create
 * or update call and the dialog is submitted without waiting for its result. GetExamSubjects turns
 * the editable Record into the ExamSubject list the manager takes, dropping blank subjects and
 * blank items.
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
    public class AddExamPaperViewModel : ModalPageViewModel, IAddExamPaperViewModel
    {
        private readonly ITeachingManager _teachingManager;

        private readonly IUIManager _uiManager;

        /// <summary>
        /// Null when the dialog opens for a new paper; OnAddSubject creates it on first use and
        /// OnExecuteClose clears it.
        /// </summary>
        public ExamPaperDataViewModel Record { get; set; }

        public ButtonCommand AddSubjectCommand { get; set; }

        public AddExamPaperViewModel(ExamPaperDataViewModel record = null)
        {
            Record = record;
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            AddSubjectCommand = new ButtonCommand(OnAddSubject);
        }

        public void OnAddSubject(object obj)
        {
            if (Record == null)
            {
                Record = new ExamPaperDataViewModel(new ExamPaper());
            }

            Record.AddExamSubject(new ExamSubject());
        }

        /// <summary>
        /// A Record with an empty Id has not been saved yet, so it is created and every subject
        /// gets a fresh id; otherwise the paper is updated keeping the existing subject ids. Each
        /// branch shows its hint only when the manager reports success.
        /// </summary>
        private async void CreateExamPaper()
        {
            if (string.IsNullOrEmpty(Record.Id))
            {
                var examPaperId = await _teachingManager.CreateExamPaper(Record.Name, Record.IsExercises, GetExamSubjects(true));
                if (!string.IsNullOrEmpty(examPaperId))
                {
                    _uiManager.ShowHintMessage("CreateSuccess");
                }
            }
            else if (await _teachingManager.UpdateExamPaper(Record.Id, Record.Name, GetExamSubjects(false), Record.IsExercises))
            {
                _uiManager.ShowHintMessage("SaveSuccess");
            }
        }

        private List<ExamSubject> GetExamSubjects(bool isAdd)
        {
            var examSubjects = new List<ExamSubject>();
            foreach (var model in Record.ExamSubjects)
            {
                if (string.IsNullOrWhiteSpace(model.Subject))
                {
                    continue;
                }
                var examSubjecItems = new List<ExamSubjectItem>();
                
                foreach (var examItem in model.Items)
                {
                    if (string.IsNullOrWhiteSpace(examItem.Name))
                    {
                        continue;
                    }
                    examSubjecItems.Add(new ExamSubjectItem(examItem.Name, examItem.Score));
                }

                // isAdd replaces each subject id with a newly generated one; an update sends the
                // model's own Id.
                var examSubject = new ExamSubject
                {
                    Id = isAdd ? IdHelper.Generate<string>() : model.Id,
                    Subject = model.Subject,
                    Items = examSubjecItems
                };
                examSubjects.Add(examSubject);
            }

            return examSubjects;
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // With no Record (no subject ever added) the submit is ignored and the dialog stays
            // open.
            if (Record == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(Record.Name))
            {
                _uiManager.ShowHintMessage("ExamPaperNameHint");
                return;
            }

            foreach (var examSubject in Record.ExamSubjects)
            {
                // A blank subject whose items are also blank is allowed and later dropped; one
                // that has any named item is rejected, citing its SubjectIndex.
                if (string.IsNullOrWhiteSpace(examSubject.Subject))
                {
                    if (examSubject.Items.Any(a => !string.IsNullOrWhiteSpace(a.Name)))
                    {
                        _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("ExamSubjectHint"), examSubject.SubjectIndex));
                        return;
                    }
                    continue;
                }

                foreach (var item in examSubject.Items)
                {
                    // The All test does not depend on item, so for a named subject whose items are
                    // all blank the hint cites the first item's ItemIndex; a named subject with no
                    // items at all passes, since this body never runs.
                    if (examSubject.Items.All(a => string.IsNullOrWhiteSpace(a.Name)))
                    {
                        _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("ExamItemHint"), examSubject.SubjectIndex, item.ItemIndex));
                        return;
                    }
                }
            }

            // At least one named subject must remain after the checks above.
            if (Record.ExamSubjects.All(a => string.IsNullOrWhiteSpace(a.Subject)))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("ExamContainsOneSubjectHint")));
                return;
            }
            
            // Groups with a blank name are skipped, so a named duplicate is found even after
            // repeated blank subjects.
            var duplicatedSubject = Record.ExamSubjects.GroupBy(a => a.Subject).FirstOrDefault(x => x.Count() > 1 && !string.IsNullOrWhiteSpace(x.Key));
            if (duplicatedSubject != null && !string.IsNullOrWhiteSpace(duplicatedSubject.Key))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("DuplicatedSubjectExistHint")));
                return;
            }

            foreach (var examSubject in Record.ExamSubjects)
            {
                // Item names are checked for duplicates within each subject only; the same item
                // name under two different subjects is allowed.
                var duplicatedItem = examSubject.Items.GroupBy(a => a.Name).FirstOrDefault(x => x.Count() > 1 && !string.IsNullOrWhiteSpace(x.Key));
                if (duplicatedItem != null && !string.IsNullOrWhiteSpace(duplicatedItem.Key))
                {
                    _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("DuplicatedSubjectItemExistHint"), examSubject.SubjectIndex));
                    return;
                }
            }

            // CreateExamPaper is async void, so the base submit runs as soon as the call has
            // started.
            CreateExamPaper();
            base.OnExecuteSubmitCommand(o);
        }

        protected override void OnExecuteClose(object o)
        {
            // Clearing Record means a later OnAddSubject starts a new paper.
            Record = null;
            base.OnExecuteClose(o);
        }
    }
}
