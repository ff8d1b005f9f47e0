/*
 * One exam subject holding its scoring items. Each item's ScoreValueChanged is forwarded through
 * this subject's own event, so a paper-level handler hears every item change. One constructor
 * builds from an ExamSubject and sets SubjectIndex and the add-item command. The other builds from
 * an AnswerDetail, sets TargetTime and its stored item ids, and creates no add command, leaving it
 * null.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ExamSubjectViewModel : ViewModel
    {

        public event EventHandler ScoreValueChanged;

        private string _subject;
        private bool _isSubjectVisible;

        public ButtonCommand AddItemCommand { get; set; }

        public string Id { get; set; }

        public int SubjectIndex { get; set; }

        public int TargetTime { get; set; }

        public string Subject
        {
            get => _subject;
            set
            {
                _subject = value;
                OnPropertyChanged(() => Subject);
            }
        }

        public ObservableCollection<ExamItemViewModel> Items { get; set; }

        public bool IsSubjectVisible
        {
            get => _isSubjectVisible;
            set
            {
                _isSubjectVisible = value;
                OnPropertyChanged(() => IsSubjectVisible);
            }
        }

        public ExamSubjectViewModel(ExamSubject record, int index)
        {
            // The second argument is passed through to ButtonCommand as given.
            AddItemCommand = new ButtonCommand(OnAddItem, "AddGradeItem");
            Id = record.Id;
            Subject = record.Subject;
            Items = new ObservableCollection<ExamItemViewModel>();
            foreach (var item in record.Items)
            {
                // Each item gets its 0-based list position, which ExamItemViewModel shows 1-based.
                var examItem = new ExamItemViewModel(item.Name, record.Items.IndexOf(item), item.Score);
                examItem.ScoreValueChanged += OnScoreValueChanged;
                Items.Add(examItem);
            }
            // Stored 1-based: index 0 becomes subject 1.
            SubjectIndex = index + 1;
        }

        public ExamSubjectViewModel(AnswerDetail detail)
        {
            Id = detail.SubjectId;
            Subject = detail.SubjectName;
            TargetTime = detail.TargetTime;
            Items = new ObservableCollection<ExamItemViewModel>();
            // Built from stored ScoreItems so the item ids are kept.
            foreach (var item in detail.ScroeItems)
            {
                var examItem = new ExamItemViewModel(item, detail.ScroeItems.IndexOf(item));
                examItem.ScoreValueChanged += OnScoreValueChanged;
                Items.Add(examItem);
            }
        }

        /// <summary>
        /// Adds an empty-named item worth 10, numbered one past the current count. It then raises a
        /// score change itself, because the item's own event already fired during construction
        /// before this handler was attached.
        /// </summary>
        private void OnAddItem(object obj)
        {
            var examItem = new ExamItemViewModel(string.Empty, Items.Count, 10);
            examItem.ScoreValueChanged += OnScoreValueChanged;
            Items.Add(examItem);
            OnScoreValueChanged(this, null);
        }

        /// <summary>
        /// Forwards the original sender, so listeners see the item that changed, or this subject
        /// when an item was added.
        /// </summary>
        private void OnScoreValueChanged(object sender, EventArgs eventArgs)
        {
            ScoreValueChanged?.Invoke(sender, eventArgs);
        }
    }
}
