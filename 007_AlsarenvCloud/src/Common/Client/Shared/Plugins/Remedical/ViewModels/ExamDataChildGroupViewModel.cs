/*
 * Groups exam data items under one selectable heading. The heading's command selects the group
 * itself, and deselecting the group clears the selection of every child item. Selecting all
 * children is a separate call, SelectedAllExamData, that the setter does not make.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ExamDataChildGroupViewModel : ViewModel
    {
        private bool _isSelected;

        public ObservableCollection<ExamDataViewModel> ExamDatas { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    // Only clearing cascades to the children. Setting true leaves them untouched,
                    // so a group can be selected while none of its items are.
                    if (!_isSelected)
                    {
                        foreach (var examDatum in ExamDatas)
                        {
                            examDatum.IsSelected = false;
                        }
                    }
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public ICommand SelectExamDataGroupCommand { get; }

        public void SelectedAllExamData()
        {
            foreach (var examDatum in ExamDatas)
            {
                examDatum.IsSelected = true;
            }
        }

        public ExamDataChildGroupViewModel()
        {
            ExamDatas = new ObservableCollection<ExamDataViewModel>();
            // The command only flips IsSelected to true; it does not call SelectedAllExamData.
            SelectExamDataGroupCommand = new RelayCommand(() => IsSelected = true);

        }
    }
}
