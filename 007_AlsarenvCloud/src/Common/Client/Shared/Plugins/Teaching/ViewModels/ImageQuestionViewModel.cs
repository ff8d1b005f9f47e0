/*
 * Wraps one answer detail as a question row whose TargetTime controls whether it can be edited:
 * the row is enabled only while TargetTime is negative, and the field starts at -1. AnswerDetail
 * builds a new object on every read from the current Id, Description and TargetTime.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ImageQuestionViewModel : ViewModel
    {
        public string Id { get; set; }
        public ButtonCommand FillCommand { get; set; }
        private int _targetTime = -1;

        public bool DeleteButtonVisble => false;

        public AnswerDetail AnswerDetail => new AnswerDetail()
        {
            SubjectId = Id,
            SubjectName = Description,
            TargetTime = TargetTime
        };
        public int TargetTime
        {
            get => _targetTime;
            set
            {
                if (_targetTime != value)
                {
                    _targetTime = value;

                    // A value of 0 or more disables the row; setting it back below 0 enables it
                    // again.
                    IsEnabled = _targetTime < 0;
                    OnPropertyChanged(() => TargetTime);
                }
            }

        }

        public ImageQuestionViewModel(AnswerDetail answerDetail)
        {
            Id = answerDetail.SubjectId;
            Description = answerDetail.SubjectName;
            TargetTime = answerDetail.TargetTime;
        }
    }
}
