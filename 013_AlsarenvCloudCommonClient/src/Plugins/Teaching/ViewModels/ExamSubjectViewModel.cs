/*
 * One exam subject with its list of score items. It is built from an ExamSubject when editing a
 * paper, or from an AnswerDetail when reviewing answers. Each item's ScoreValueChanged is
 * forwarded through the subject's own event so a paper-level total can react. AddItemCommand
 * appends a new item worth 10.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    using IUS.Common.Client.ViewModels;

    /// <summary>
    /// 考题模型
    /// </summary>
    public class ExamSubjectViewModel : ViewModel
    {
        private string _subject;
        private bool _isSubjectVisible;

        /// <summary>
        /// 增加评分项
        /// </summary>
        public ButtonCommand AddItemCommand { get; set; }

        public event EventHandler ScoreValueChanged;

        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 试卷题目索引
        /// </summary>
        public int SubjectIndex { get; set; }

        /// <summary>
        /// 试卷题目
        /// </summary>
        public string Subject
        {
            get => _subject;
            set
            {
                _subject = value;
                OnPropertyChanged(() => Subject);
            }
        }

        /// <summary>
        /// 考题评分项
        /// </summary>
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

        /// <summary>
        /// 目标时间
        /// 练习专用参数，要求完成练习的时间
        /// </summary>
        public int TargetTime { get; set; }

        /// <summary>
        /// index is 0-based and is stored plus one in SubjectIndex.
        /// </summary>
        public ExamSubjectViewModel(ExamSubject record, int index)
        {
            AddItemCommand = new ButtonCommand(OnAddItem, "AddGradeItem");

            Id = record.Id;
            Subject = record.Subject;
            Items = new ObservableCollection<ExamItemViewModel>();
            foreach (var item in record.Items)
            {
                // IndexOf returns the first position of an equal item, so repeated items share
                // that position's number.
                var examItemViewModel = new ExamItemViewModel(item.Name, record.Items.IndexOf(item), item.Score);
                examItemViewModel.ScoreValueChanged += OnScoreValueChanged;
                Items.Add(examItemViewModel);
            }

            SubjectIndex = index + 1;
        }

        /// <summary>
        /// This path sets TargetTime and keeps item ids through the ScoreItem constructor, but
        /// leaves SubjectIndex at 0 and AddItemCommand unset.
        /// </summary>
        public ExamSubjectViewModel(AnswerDetail detail)
        {
            Id = detail.SubjectId;
            Subject = detail.SubjectName;
            TargetTime = detail.TargetTime;
            Items = new ObservableCollection<ExamItemViewModel>();
            foreach (var item in detail.ScroeItems)
            {
                var examItemViewModel = new ExamItemViewModel(item, detail.ScroeItems.IndexOf(item));
                examItemViewModel.ScoreValueChanged += OnScoreValueChanged;
                Items.Add(examItemViewModel);
            }
        }

        /// <summary>
        /// A new item has an empty name, score 10 and the next number, e.g. 4 when three exist. The
        /// event is raised by hand because the item's own event fires only on later score changes.
        /// </summary>
        private void OnAddItem(object obj)
        {
            var examItemViewModel = new ExamItemViewModel(string.Empty, Items.Count, 10);
            examItemViewModel.ScoreValueChanged += OnScoreValueChanged;
            Items.Add(examItemViewModel);
            OnScoreValueChanged(this, null);
        }

        /// <summary>
        /// Forwards the original sender, which is the item, or this subject when called from
        /// OnAddItem.
        /// </summary>
        private void OnScoreValueChanged(object sender, EventArgs eventArgs)
        {
            ScoreValueChanged?.Invoke(sender, eventArgs);
        }
    }
}
