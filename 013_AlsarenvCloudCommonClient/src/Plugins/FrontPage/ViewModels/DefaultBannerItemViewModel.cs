/*
 * A banner item that is never clickable: it sets CanClickIn to false after the base has copied the
 * BannerInfo.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
	public class DefaultBannerItemViewModel : BannerItemViewModel
	{
		public DefaultBannerItemViewModel(BannerInfo bannerInfo)
			: base(bannerInfo)
		{
			CanClickIn = false;
		}
	}
}
