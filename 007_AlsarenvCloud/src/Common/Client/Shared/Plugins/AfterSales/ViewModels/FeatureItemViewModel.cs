/*
 * A read-only row that copies a feature's details and status once; it keeps the base Update, so
 * later group refreshes leave both values unchanged.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class FeatureItemViewModel : SystemSettingItemViewModel
    {
        public string Details { get; }

        public string Status { get; }

        public FeatureItemViewModel(FeatureItemInfo featureItemInfo)
            : base(featureItemInfo)
        {
            Details = featureItemInfo.Details;

            Status = featureItemInfo.Status;
        }
    }
}
