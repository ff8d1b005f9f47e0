using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// The "mine" part of the assessment video page (of TrainingAssessmentVideoManageViewModel
    /// and ExpertViewModel): three sub-lists, the videos this user paid for, the videos they posted and their income,
    /// one shown at a time. The paid videos are this list's own items, paged through ITeachingManager.FindPaidVideoRequest;
    /// the buttons can be replaced by the owner page.
    /// </summary>
    public class MinePageViewModel : AbstractTeachingTabItemViewModel
    {
        private bool _iPurchased = true;
        private bool _iPostedVideo;
        private bool _myIncome;

        public MinePageViewModel() : base(string.Empty)
        {
            PurchasedViewModel = new PurchasedViewModel();
            PostedVideosViewModel = new PostedVideosViewModel();
            MyInComePageViewModel = new MyIncomePageViewModel();
            PurchasedButton = new ButtonCommand(o => IPurchased = true, "Purchased");
            PostedButton = new ButtonCommand(o => IPostedVideo = true, "Posted");
            MyIncomeButton = new ButtonCommand(o => MyIncome = true, "MyIncome");
        }

        public PurchasedViewModel PurchasedViewModel { get; }

        public PostedVideosViewModel PostedVideosViewModel { get; }

        public MyIncomePageViewModel MyInComePageViewModel { get; }

        /// <summary>Selects the purchased videos and reloads them.</summary>
        public ButtonCommand PurchasedButton { get; set; }

        public ButtonCommand PostedButton { get; set; }

        public ButtonCommand MyIncomeButton { get; set; }

        /// <summary>The purchased videos are shown (setting it reloads them).</summary>
        public bool IPurchased
        {
            get => _iPurchased;
            set
            {
                Select(value, false, false);
                if (value && !IsBusy)
                {
                    Clear();
                    Refresh();
                }
            }
        }

        /// <summary>The videos this user posted are shown.</summary>
        public bool IPostedVideo
        {
            get => _iPostedVideo;
            set
            {
                Select(false, value, false);
                if (value && !PostedVideosViewModel.IsBusy)
                {
                    PostedVideosViewModel.Refresh();
                }
            }
        }

        /// <summary>This user's income is shown.</summary>
        public bool MyIncome
        {
            get => _myIncome;
            set
            {
                Select(false, false, value);
                if (value)
                {
                    _ = MyInComePageViewModel.Refresh();
                }
            }
        }

        private void Select(bool purchased, bool posted, bool income)
        {
            _iPurchased = purchased;
            _iPostedVideo = posted;
            _myIncome = income;
            OnPropertyChanged(() => IPurchased);
            OnPropertyChanged(() => IPostedVideo);
            OnPropertyChanged(() => MyIncome);
        }

        protected override async Task<IEnumerable<VideoInfo>> GetVideoInfoFromManager()
        {
            if (!_iPurchased)
            {
                return null;
            }
            return await TeachingManager.FindPaidVideoRequest(PageIndex, PageSize, string.Empty, UserId);
        }
    }
}
