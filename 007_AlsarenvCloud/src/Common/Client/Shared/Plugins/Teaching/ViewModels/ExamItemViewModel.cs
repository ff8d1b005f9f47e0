/*
 * One scoring item with a name, a 1-based position and a score. A real score change raises
 * ScoreValueChanged, so that parent view models can recompute totals.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ExamItemViewModel : ViewModel
    {
        private int _isQualified;

        #region property

        public event EventHandler ScoreValueChanged;

        public string Id { get; set; }

        public string Name { get; set; }

        private int _score;

        public int Score
        {
            get { return _score; }
            set

            {
                if (_score != value)
                {
                    _score = value;
                    // Raised before the property notification and with null event arguments;
                    // setting the same value raises nothing.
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
                _isQualified = value;
                OnPropertyChanged(() => IsQualified);
            }
        }
        #endregion

        /// <summary>
        /// The index is 0-based and is stored 1-based, so index 0 shows as item 1; the score
        /// defaults to 10. Score is set before anyone can subscribe, so construction raises no
        /// event to listeners.
        /// </summary>
        public ExamItemViewModel(string name, int index, int score = 10)
        {
            Name = name;
            ItemIndex = index + 1;
            Score = score;
        }

        /// <summary>
        /// Builds from a stored ScoreItem and keeps its ItemId, which the other constructor leaves
        /// null.
        /// </summary>
        public ExamItemViewModel(ScoreItem scoreItem, int index)
        {
            Id = scoreItem.ItemId;
            Name = scoreItem.Name;
            ItemIndex = index + 1;
            Score = scoreItem.Score;
        }
    }
}
