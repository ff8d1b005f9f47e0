/*
 * A tab that switches between three sub-pages (distributed list, exam bank and exercise bank)
 * through three bool flags that act like radio buttons. Setting one flag to true clears the other
 * two through their setters and refreshes the newly active page. Setting a flag to false directly
 * is accepted only while another flag is already true, so one page stays selected. Refresh and
 * InitData load only the active page's child view model, and Clear resets all three children
 * before the base.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class QuestionaireManageViewModel : AbstractTeachingTabItemViewModel
    {
        /// <summary>
        /// These flags are kept mutually exclusive only by the property setters. Writing the fields
        /// directly skips clearing the other flags and the refresh.
        /// </summary>
        private bool _isDistributedPage;
        private bool _isExaminationBankPage;
        private bool _isExercisesBankPage;

        public bool IsDistributedPage
        {
            get => _isDistributedPage;
            set
            {
                // Trace: with Distributed true, setting IsExaminationBankPage to true stores it
                // first. Then IsDistributedPage = false finds Examination already true and accepts
                // false. IsExercisesBankPage is already false, so it does nothing, and the exam
                // bank refreshes last.
                if (_isDistributedPage != value)
                {
                    if (value)
                    {
                        // The field is stored before the other flags are cleared, because their
                        // setters accept false only while some other page is true.
                        _isDistributedPage = value;
                        IsExaminationBankPage = false;
                        IsExercisesBankPage = false;
                        OnRefresh(null);
                    }
                    else if (_isExaminationBankPage || _isExercisesBankPage)
                    {
                        // With no other page selected, false is refused and the field stays true.
                        // OnPropertyChanged below still fires, so a bound toggle re-reads the
                        // unchanged true.
                        _isDistributedPage = value; 
                    }
                    
                    OnPropertyChanged(() => IsDistributedPage);
                }
            }
        }

        public bool IsExaminationBankPage
        {
            get => _isExaminationBankPage;
            set
            {
                if (_isExaminationBankPage != value)
                {
                    if (value)
                    {
                        // Same order as in IsDistributedPage: store first, then clear the others,
                        // then refresh.
                        _isExaminationBankPage = value;
                        IsDistributedPage = false;
                        IsExercisesBankPage = false;
                        OnRefresh(null);
                    }
                    else if (_isDistributedPage || _isExercisesBankPage)
                    {
                        _isExaminationBankPage = value;
                    }
                    OnPropertyChanged(() => IsExaminationBankPage);
                }
            }
        }

        public bool IsExercisesBankPage
        {
            get => _isExercisesBankPage;
            set
            {
                if (_isExercisesBankPage != value)
                {
                    if (value)
                    {
                        // Same order again, so the two cleared setters see this page as the
                        // selected one.
                        _isExercisesBankPage = value;
                        IsDistributedPage = false;
                        IsExaminationBankPage = false;
                        OnRefresh(null);
                    }
                    else if (_isDistributedPage || _isExaminationBankPage)
                    {
                        _isExercisesBankPage = value;
                    }
                    OnPropertyChanged(()=> IsExercisesBankPage);
                }
            }
        }

        public ButtonCommand RefreshCommand { get; set; }
        /// <summary>
        /// 已分发
        /// </summary>
        public DistributedExamListViewModel DistributedViewModel { get; set; }
        /// <summary>
        /// 试卷库
        /// </summary>
        public ExaminationBankViewModel ExaminationViewModel { get; set; }
        /// <summary>
        /// 练习库
        /// </summary>
        public ExercisesBankViewModel ExercisesViewModel { get; set; }
        public QuestionaireManageViewModel(string actionDescription) : base(actionDescription)
        {
            RefreshCommand = new ButtonCommand(OnRefresh);
            DistributedViewModel = new DistributedExamListViewModel();
            ExaminationViewModel = new ExaminationBankViewModel();
            ExercisesViewModel = new ExercisesBankViewModel();
            // Must come after the three child models are created, because this setter calls
            // OnRefresh and then InitData, which use them. It selects the distributed page and
            // triggers its first load.
            IsDistributedPage = true;
        }

        /// <summary>
        /// At most one branch runs. If the active page's model is busy, the later conditions fail
        /// on their false flags, so nothing is reloaded.
        /// </summary>
        public override void InitData()
        {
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
        /// <summary>
        /// Each child is cleared before the base class clears its own state.
        /// </summary>
        public override void Clear()
        {
            DistributedViewModel.Clear();
            ExaminationViewModel.Clear();
            ExercisesViewModel.Clear();
            base.Clear();
        }
    }
}
