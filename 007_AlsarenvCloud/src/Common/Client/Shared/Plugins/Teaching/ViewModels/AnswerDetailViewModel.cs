/*
 * Wraps one answered subject of an answer sheet for display, copying its id, name and target time.
 * It turns the zero-based position it is given into a one-based SubjectIndex, so index 0 shows as
 * 1.
 */
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class AnswerDetailViewModel : ViewModel
    {
        public string SubjectId { get; set; }
        public string SubjectName { get; set; }
        public int TargetTime { get; set; }
        public int SubjectIndex { get; set; }
        public ObservableCollection<ExamItemViewModel> Items { get; set; }
        public AnswerDetailViewModel(AnswerDetail record, int index)
        {
            SubjectId = record.SubjectId;
            SubjectName = record.SubjectName;
            TargetTime = record.TargetTime;
            SubjectIndex = index + 1;
        }
    }
}
