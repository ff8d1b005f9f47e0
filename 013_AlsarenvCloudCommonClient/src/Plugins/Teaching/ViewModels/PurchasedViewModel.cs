/*
 * Tab listing the videos the current user has paid for. Each page comes from FindPaidVideoRequest
 * using the base class's paging values and UserId. Each fetch sets VisiWarning to tell the view
 * whether that page was empty.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;


namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class PurchasedViewModel:AbstractTeachingTabItemViewModel
    {
        private bool _visibilityOfPurchase;

        public bool VisibilityOfPurchase
        {
            get { return _visibilityOfPurchase; }
            set
            {
                 if (_visibilityOfPurchase != value)
                 {
                      _visibilityOfPurchase = value;
                      OnPropertyChanged(()=>VisibilityOfPurchase);
                 }

            }
        }

        /// <summary>
        /// Plain auto-property, so the fetch raises its change notice by hand after setting it.
        /// </summary>
        public bool VisiWarning { get; set; }
        public PurchasedViewModel()
            :base(string.Empty)
        {
            this.VisiWarning = false;
        }

        protected override async Task<IEnumerable<VideoInfo>> GetVideoInfoFromManager()
        {
            var result = await TeachingManager.FindPaidVideoRequest(PageIndex, PageSize,
                null, UserId);

            // Checked per fetched page, so an empty later page also turns the warning on.
            if (result.Count <= 0)
            {
                VisiWarning = true;
            }
            else
                VisiWarning = false;

            OnPropertyChanged(() => VisiWarning);
            return result;

        }
    }
}
