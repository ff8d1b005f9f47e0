/*
 * Teaching tab that switches among three video lists (all, hottest, mine) through three flags that
 * act like radio buttons: turning one on turns the other two off and reloads the chosen list. The
 * all list is sorted by upload time and the hottest list by study time. InitData and Clear act
 * only on the list whose flag is on, and only while that list is not busy. The tab starts on All,
 * which is set directly on the field with no notification or reload.
 */
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class TrainingAssessmentVideoManageViewModel : AbstractTeachingTabItemViewModel
    {
        public bool All
        {
            get { return _All; }
            set
            {
                if (_All != value)
                {
                    if (value)
                    {
                        // The backing field is set before the other flags are cleared, because
                        // their setters accept false only while another flag is true; for example,
                        // with Hottest on and All set to true, _All becomes true first, so
                        // Hottest=false passes its check.
                        _All = value;
                        this.TeachingManager.IsShowClass = true;
                        Hottest = false;
                        Mine = false;
                        OnRefresh(null);
                    }
                    else if (_Hottest || _Mine)
                    {
                        _All = value;
                    }
                    // Raised even when a false value was refused because no other flag was set, so
                    // bindings read the unchanged true value again; switching off the only active
                    // flag is therefore ignored.
                    OnPropertyChanged(() => All);
                }
            }
        }
        public bool Hottest
        {
            get { return _Hottest; }
            set
            {
                if (_Hottest != value)
                {
                    if (value)
                    {
                        // Same order as All: set the field, clear the other two flags, then
                        // reload, which reaches the hottest list through InitData.
                        _Hottest = value;
                        this.TeachingManager.IsShowClass = true;
                        Mine = false;
                        All = false;
                        OnRefresh(null);
                    }
                    else if (_Mine || _All)
                    {
                        _Hottest = value;
                    }
                    OnPropertyChanged(() => Hottest);
                }
            }
        }
        public bool Mine
        {
            get { return _Mine; }
            set
            {
                if (_Mine != value)
                {
                    if (value)
                    {
                        // Unlike the other two, Mine does not set IsShowClass or call OnRefresh;
                        // it reloads through MineViewModel's PurchasedButton instead.
                        _Mine = value;
                        Hottest = false;
                        All = false;
                        if (value) { MineViewModel.PurchasedButton.Execute(null);  };
                    }
                    else if (_Hottest || _All)
                    {
                        _Mine = value;
                    }
                    OnPropertyChanged(() => Mine);
                }
            }
        }
        bool _Hottest;
        bool _Mine;
        bool _All;
        public AllVideosViewModel allVideosViewModel { get; set; }
        public HottestViewModel hottestViewModel { get; set; }
        public ExercisesBankViewModel ExercisesViewModel { get; set; }
        private RoleType roleType;
        private bool _isSignedUp = false;
        public ButtonCommand DetailCommand { get; }
        public ShowVideoInfo VideoInfo { get; }
        public bool IsSignedUp
        {
            get => _isSignedUp;
            set
            {
                if (value != _isSignedUp)
                {
                    _isSignedUp = value;
                    OnPropertyChanged(() => IsSignedUp);
                }
            }
        }
        readonly IAccountManager _accountManager;

        public TrainingAssessmentVideoManageViewModel(string actionDescription) : base(actionDescription)
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            roleType = _accountManager.CurrentAccountDetail.RoleType;
            allVideosViewModel = new AllVideosViewModel(StandardizedVideoSortType.UploadTime);
            hottestViewModel = new HottestViewModel(StandardizedVideoSortType.StudyTime);
            MineViewModel = new MinePageViewModel();
            // Starting state; the setter is bypassed, so no list is loaded until InitData is
            // called.
            _All = true;
        }
        /// <summary>
        /// Only the first selected, idle list is cleared and refreshed; a busy list is skipped, not
        /// queued, so a request made while loading does nothing.
        /// </summary>
        public override void InitData()
        {
            if (All && !allVideosViewModel.IsBusy)
            {
                allVideosViewModel.Clear();
                allVideosViewModel.Refresh();
                return;
            }
            if (Hottest && !hottestViewModel.IsBusy)
            {
                hottestViewModel.Clear();
                hottestViewModel.Refresh();
                return;
            }
            if (Mine && !MineViewModel.IsBusy)
            {
                MineViewModel.Clear();
                MineViewModel.Refresh();
            }
        }
        /// <summary>
        /// Command-style handler used by the All and Hottest setters; its argument is ignored.
        /// </summary>
        private void OnRefresh(object obj)
        {
            InitData();
        }

        /// <summary>
        /// Clears the active list's items only when it is idle, then always runs the base Clear.
        /// </summary>
        public override void Clear()
        {
            if (All && !allVideosViewModel.IsBusy)
            {
                allVideosViewModel.Clear();
            }
            else if (Hottest && !hottestViewModel.IsBusy)
            {
                hottestViewModel.Clear();
            }
            else if (Mine && !MineViewModel.IsBusy)
            {
                MineViewModel.Clear();
            }
            base.Clear();
        }
    }
}
