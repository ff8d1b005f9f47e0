/*
 * One score item of an exam subject: a name, a 1-based position and a score whose changes are
 * reported through ScoreValueChanged so totals above it can be recounted.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ExamItemViewModel : ViewModel
    {
        private int _isQualified;
        private int _score;

        public event EventHandler ScoreValueChanged;

        public string Id { get; set; }

        public string Name { get; set; }

        public int Score
        {
            get => _score;
            set
            {
                // The event fires only on a real change and before PropertyChanged; during
                // construction no handler is attached yet, so the initial score raises nothing
                // outward.
                if (_score != value)
                {
                    _score = value;
                    ScoreValueChanged?.Invoke(this, null);
                    OnPropertyChanged(() => Score);
                }

            }
        }

        public int ItemIndex { get; set; }

        public int IsQualified
        {
            get => _isQualified;
            set
            {
                // Notifies on every set, even when the value does not change.
                _isQualified = value;
                OnPropertyChanged(() => IsQualified);
            }
        }

        public ExamItemViewModel(string name, int index, int score = 10)
        {
            Name = name;
            // Stored 1-based, so index 0 shows as 1.
            ItemIndex = index + 1;
            Score = score;
        }

        public ExamItemViewModel(ScoreItem scoreItem, int index)
        {
            // Keeps the item's Id; the name-only constructor leaves Id null.
            Id = scoreItem.ItemId;
            Name = scoreItem.Name;
            ItemIndex = index + 1;
            Score = scoreItem.Score;
        }
    }
}
