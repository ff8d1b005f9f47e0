using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// The "mine" list of the assessment video page (written for issue 6 from TrainingAssessmentVideoManageViewModel,
    /// which selects its purchased tab, clears and refreshes it): the videos this user paid for, paged through
    /// ITeachingManager.FindPaidVideoRequest.
    /// </summary>
    public class MinePageViewModel : AbstractTeachingTabItemViewModel
    {
        private bool _isPurchasedSelected = true;

        public MinePageViewModel() : base(string.Empty)
        {
            PurchasedButton = new TabCommand(o =>
            {
                _isPurchasedSelected = true;
                OnPropertyChanged(() => IsPurchasedSelected);
                if (!IsBusy)
                {
                    Clear();
                    Refresh();
                }
            }, "Purchased");
        }

        /// <summary>Selects the purchased videos and reloads them.</summary>
        public TabCommand PurchasedButton { get; }

        public bool IsPurchasedSelected => _isPurchasedSelected;

        protected override async Task<IEnumerable<VideoInfo>> GetVideoInfoFromManager()
        {
            if (!_isPurchasedSelected)
            {
                return null;
            }
            return await TeachingManager.FindPaidVideoRequest(PageIndex, PageSize, string.Empty, UserId);
        }

        /// <summary>A button command that can also run without a parameter.</summary>
        public class TabCommand : ButtonCommand
        {
            public TabCommand(global::System.Action<object> executeAction, string description = "") : base(executeAction, description)
            {
            }

            public void Execute()
            {
                Execute(null);
            }
        }
    }
}
