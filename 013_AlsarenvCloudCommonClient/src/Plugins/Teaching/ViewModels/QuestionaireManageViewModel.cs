/*
 * Hosts three sub-pages: distributed exams, the examination bank and the exercises bank. It keeps
 * one of them selected at a time. Selecting a page through its flag clears the other two flags and
 * triggers InitData. InitData clears all three child view models and reloads only the selected
 * one, if it is not busy. RefreshCommand runs the same reload.
 */
using System.Threading.Tasks; using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class QuestionaireManageViewModel:AbstractTeachingTabItemViewModel
    {
        private bool _isDistributedPage;
        private bool _isExaminationBankPage;
        private bool _isExercisesBankPage;

        public bool IsDistributedPage
        {
            get { return _isDistributedPage; }
            set
            {
                if (_isDistributedPage != value)
                {
                    // The field is set before the other flags are cleared, so their setters see
                    // this page already selected and accept going false. For example, choosing the
                    // examination bank while distributed is selected first sets
                    // _isExaminationBankPage. Then IsDistributedPage = false passes its check and
                    // clears.
                    if (value == true)
                    {
                        _isDistributedPage = value;
                        IsExaminationBankPage = false;
                        IsExercisesBankPage = false;
                        OnRefresh(null);
                    }
                    else if (_isExaminationBankPage || _isExercisesBankPage )
                    {
                        _isDistributedPage = value;
                    }
                    OnPropertyChanged(()=>IsDistributedPage);
                }

            }
        }

        public bool IsExaminationBankPage
        {
            get { return _isExaminationBankPage; }
            set
            {
                if (_isExaminationBankPage != value)
                {
                    if (value == true)
                    {
                        _isExaminationBankPage = value;
                        IsDistributedPage = false;
                        IsExercisesBankPage = false;
                        OnRefresh(null);
                    }
                    else if (_isDistributedPage || _isExercisesBankPage)
                    {
                        _isExaminationBankPage = value;
                    }

                    OnPropertyChanged(()=>IsExaminationBankPage);
                }

            }
        }

        public bool IsExercisesBankPage
        {
            get { return _isExercisesBankPage; }
            set
            {
                if (_isExercisesBankPage != value)
                {
                    if (value == true)
                    {
                        _isExercisesBankPage = value;
                        IsDistributedPage = false;
                        IsExaminationBankPage = false;
                        OnRefresh(null);
                    }
                    else if (_isDistributedPage || _isExaminationBankPage)
                    {
                        _isExercisesBankPage = value;
                    }

                    OnPropertyChanged(()=>IsExercisesBankPage);
                }

            }
        }

        public ButtonCommand RefreshCommand { get; set; }

        public DistributedExamListViewModel DistributedViewModel { get; set; }

        public ExaminationBankViewModel ExaminationViewModel { get; set; }

        public ExercisesBankViewModel ExercisesViewModel { get; set; }

        public QuestionaireManageViewModel(string actionDescription)
            :base(actionDescription)
        {
            RefreshCommand = new ButtonCommand(OnRefresh);
            DistributedViewModel = new DistributedExamListViewModel();
            ExaminationViewModel= new ExaminationBankViewModel();
            ExercisesViewModel = new ExercisesBankViewModel();
            // The children must exist before this line, because the setter immediately runs
            // InitData, which clears and refreshes them.
            IsDistributedPage = true;
        }

        public override void InitData()
        {
            // Everything is cleared first, so if the selected child is busy, nothing is reloaded
            // after the clear.
            Clear();
            // The else-if chain reloads at most one child, the one matching the selected flag.
            if (IsDistributedPage && !DistributedViewModel.IsBusy)
            {
                DistributedViewModel.Refresh();
            }
            else if (IsExaminationBankPage && !ExaminationViewModel.IsBusy)
            {
                ExaminationViewModel.Refresh();
            }
            else if (IsExercisesBankPage && !ExercisesViewModel.IsBusy)
            {
                ExercisesViewModel.Refresh();
            }
        }

        private void OnRefresh(object obj)
        {
            InitData();
        }

        public override void Clear()
        {
            DistributedViewModel.Clear();
            ExaminationViewModel.Clear();
            ExercisesViewModel.Clear();
            base.Clear();
        }

    }
}
