/*
 * Display row for one mutual-evaluation exam item. It holds the item's id, name, score, qualified
 * and unqualified counts, a 1-based position, and its qualified state stored as an int.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class MutualEvaluationExamItemViewModel : ViewModel
    {
        private int _isQualified;

        public int ItemIndex { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public int QualifiedCount { get; set; }

        public int UnQualifiedCount { get; set; }

        public int Score { get; set; }

        /// <summary>
        /// The setter raises change notification on every assignment, even when the value does not
        /// change.
        /// </summary>
        public int IsQualified
        {
            get => _isQualified;
            set
            {
                _isQualified = value;
                OnPropertyChanged(()=>IsQualified);
            }
        }

        public MutualEvaluationExamItemViewModel(int index, string id, string name, int score, int qualifiedCount, int unQualifiedCount, QualifiedState qualifiedState)
        {
            // The given index is 0-based, so the first item (index 0) is shown as 1.
            ItemIndex = index + 1;
            Id = id;
            Name = name;
            Score = score;
            QualifiedCount = qualifiedCount;
            UnQualifiedCount = unQualifiedCount;
            // The enum is stored as its underlying int value.
            IsQualified = (int)qualifiedState;
        }
    }
}
