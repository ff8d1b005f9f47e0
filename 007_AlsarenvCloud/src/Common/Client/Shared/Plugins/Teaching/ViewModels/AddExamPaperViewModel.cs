/*
 * Backs a modal form that creates or edits an exam paper made of named subjects, each holding
 * named, scored items. The form edits the ExamPaperDataViewModel in Record, and AddSubjectCommand
 * appends blank subjects to it, creating the record on first use. Submitting runs a chain of
 * checks on Record and stops at the first failure with a hint. If every check passes, it sends a
 * create or an update through the teaching manager and then runs the base submit. Closing the form
 * clears Record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class AddExamPaperViewModel : ModalPageViewModel, IAddExamPaperViewModel
    {
        readonly ITeachingManager _teachingManager;
        readonly IUIManager _uiManager;

        /// <summary>
        /// May be null for a new paper until a subject is added. Whether a save creates or updates
        /// depends on the record's Id, not on whether a record was passed in.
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
            // Creates an empty paper on demand so the first added subject has a record to go into.
            if (Record == null)
                Record = new ExamPaperDataViewModel(new ExamPaper());
            Record.AddExamSubject(new ExamSubject());
        }
        
        private async void CreateExamPaper()
        {
            // An empty Id means the paper has never been saved, so it is created; otherwise the
            // existing paper is updated by Id. A success hint appears only when the manager
            // returns a non-empty id or true, and a failed save shows nothing here.
            if (string.IsNullOrEmpty(Record.Id))
            {
                var id = await _teachingManager.CreateExamPaper(Record.Name, Record.IsExercises, GetExamSubjects(true));
                if (!string.IsNullOrEmpty(id))
                {
                    _uiManager.ShowHintMessage(nameof(Texts.CreateSuccess));
                }
            }
            else
            {
                var success = await _teachingManager.UpdateExamPaper(Record.Id, Record.Name, GetExamSubjects(false), Record.IsExercises);
                if (success)
                {
                    _uiManager.ShowHintMessage(nameof(Texts.SaveSuccess));
                }
            }
        }

        /// <summary>
        /// Builds the payload from Record, dropping subjects with a blank name and, inside the kept
        /// subjects, items with a blank name. With isAdd each kept subject gets a newly generated
        /// Id; otherwise its existing Id is reused. For example, a subject Math with items A and a
        /// blank item, plus a blank-named subject, gives one Math subject holding only A.
        /// </summary>
        private List<ExamSubject> GetExamSubjects(bool isAdd)
        {
            var examSubjects = new List<ExamSubject>();
            foreach (var subjectItem in Record.ExamSubjects)
            {
                if (string.IsNullOrWhiteSpace(subjectItem.Subject))
                    continue;
                var examItems = new List<ExamSubjectItem>();
                foreach (var examItem in subjectItem.Items)
                {
                    if (string.IsNullOrWhiteSpace(examItem.Name))
                        continue;
                    examItems.Add(new ExamSubjectItem(examItem.Name, examItem.Score));
                }
                var item = new ExamSubject
                {
                    Id = isAdd ? IdHelper.Generate<string>() : subjectItem.Id,
                    Subject = subjectItem.Subject,
                    Items = examItems
                };
                examSubjects.Add(item);
            }
            return examSubjects;
        }

        /// <summary>
        /// The first failing check shows its hint and returns, in this order: missing record
        /// (silent), blank paper name, named items under an unnamed subject, a named subject
        /// without named items, no named subject at all, a repeated subject name, then a repeated
        /// item name within one subject.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            if (Record == null)
                return;
            if (string.IsNullOrWhiteSpace(Record.Name))
            {
                _uiManager.ShowHintMessage(nameof(Texts.ExamPaperNameHint));
                return;
            }
            foreach (var subject in Record.ExamSubjects)
            {
                if (string.IsNullOrWhiteSpace(subject.Subject))
                {
                    if (subject.Items.Any(a => !string.IsNullOrWhiteSpace(a.Name)))
                    {
                        _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate(nameof(Texts.ExamSubjectHint)), subject.SubjectIndex));
                        return;
                    }
                }
                else
                {
                    // The check fires on the first item, so the hint carries that item's index. A
                    // named subject with no items at all passes this step.
                    foreach (var item in subject.Items)
                    {
                        if (subject.Items.All(a => string.IsNullOrWhiteSpace(a.Name)))
                        {
                            _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate(nameof(Texts.ExamItemHint)), subject.SubjectIndex, item.ItemIndex));
                            return;
                        }
                    }
                }
            }
            // All is true for an empty list, so this also rejects a paper with no subjects, not
            // only one whose subjects are all blank.
            if (Record.ExamSubjects.All(a => string.IsNullOrWhiteSpace(a.Subject)))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate(nameof(Texts.ExamContainsOneSubjectHint))));
                return;
            }
            // Groups with a blank name are skipped, so a named duplicate is found even after
            // repeated blank subjects.
            var duplicatedSubject = Record.ExamSubjects.GroupBy(a=>a.Subject).FirstOrDefault(x => x.Count() > 1 && !string.IsNullOrWhiteSpace(x.Key));
            if (duplicatedSubject != null && !string.IsNullOrWhiteSpace(duplicatedSubject.Key))
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate(nameof(Texts.DuplicatedSubjectExistHint))));
                return;
            }
            foreach (var subject in Record.ExamSubjects)
            {
                // Blank item names are ignored here, matching GetExamSubjects, which drops them
                // before saving.
                var duplicatedItem = subject.Items.GroupBy(a => a.Name).FirstOrDefault(x => x.Count() > 1 && !string.IsNullOrWhiteSpace(x.Key));
                if (duplicatedItem != null && !string.IsNullOrWhiteSpace(duplicatedItem.Key))
                {
                    _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate(nameof(Texts.DuplicatedSubjectItemExistHint)), subject.SubjectIndex));
                    return;
                }
            }
            CreateExamPaper();
            base.OnExecuteSubmitCommand(o);
        }

        protected override void OnExecuteClose(object o)
        {
            Record = null;
            base.OnExecuteClose(o);
        }
    }
}
