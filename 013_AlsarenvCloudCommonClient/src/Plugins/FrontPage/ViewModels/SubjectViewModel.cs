/*
 * Builds a subject's view from SubjectInfo, copying its fields once and wrapping its options as
 * SubjectItemViewModel objects sorted by Index. CorrectAnswer and MyAnswer are worked out on every
 * read from the options' IsAnswer and IsChecked flags. They are turned into letters by each
 * option's place in Items, and CorrectAnswer stays empty unless display of the answer is allowed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    /// <summary>
    /// A subject of an exam being answered or reviewed: its text, images and options. The right
    /// answer is shown only when the exam allows it; options are lettered A, B, C... in order.
    /// </summary>
    public class SubjectViewModel : ViewModel
    {
        private bool _isReview;

        public string Id { get; }

        public int Index { get; }

        public string Subject { get; }

        public int Type { get; }

        public double Score { get; }

        public bool IsDisplayAnswer { get; }

        public bool IsReview
        {
            get => _isReview;
            set
            {
                _isReview = value;
                OnPropertyChanged(() => IsReview);
            }
        }

        public IList<SubjectImageInfo> Images { get; }

        public ObservableCollection<SubjectItemViewModel> Items { get; }

        public string CorrectAnswer => IsDisplayAnswer ? ToLetters(Items.Where(i => i.IsAnswer)) : string.Empty;

        public string MyAnswer => ToLetters(Items.Where(i => i.IsChecked));

        public SubjectViewModel(SubjectInfo subjectInfo, bool isDisplayAnswer)
        {
            Id = subjectInfo.Id;
            Index = subjectInfo.Index;
            Subject = subjectInfo.Subject;
            Type = subjectInfo.Type;
            Score = subjectInfo.Score;
            IsDisplayAnswer = isDisplayAnswer;
            // Missing images or options become empty lists, so a subject without them shows
            // nothing instead of failing.
            Images = subjectInfo.Images ?? new List<SubjectImageInfo>();
            Items = new ObservableCollection<SubjectItemViewModel>(
                (subjectInfo.Items ?? new List<SubjectItemInfo>()).OrderBy(i => i.Index).Select(i => new SubjectItemViewModel(i)));
        }

        private string ToLetters(IEnumerable<SubjectItemViewModel> items)
        {
            // The letter comes from the option's position after sorting, not from its Index.
            // Options with Index 3, 5 and 9 are A, B and C, so checking the last two gives "BC".
            // Letters follow Items order.
            return string.Concat(items.Select(i => (char)('A' + Items.IndexOf(i))));
        }
    }
}
