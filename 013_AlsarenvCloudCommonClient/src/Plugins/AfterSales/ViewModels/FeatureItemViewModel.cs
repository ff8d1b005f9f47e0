/*
 * Read-only item that copies a feature's details and status once, at construction; it keeps the
 * base no-op Update, so later setting refreshes do not change it.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class FeatureItemViewModel : SystemSettingItemViewModel
    {
        public string Details { get;  }
        public string Status { get;  }


        public FeatureItemViewModel(FeatureItemInfo featureItemInfo) : base(featureItemInfo)
        {
            Details = featureItemInfo.Details;
            Status = featureItemInfo.Status;
        }
    }
}
