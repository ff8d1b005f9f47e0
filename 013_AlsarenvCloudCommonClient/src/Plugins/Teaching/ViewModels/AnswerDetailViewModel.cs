/*
 * Holds one answered subject of an exam for display, copied from an AnswerDetail together with its
 * position number.
 */
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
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
            // index is 0-based and SubjectIndex is shown 1-based, so index 0 becomes 1. Items is
            // not assigned here and stays null until a caller sets it.
            SubjectIndex = index + 1;
        }
    }
}
