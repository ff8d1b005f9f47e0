/*
 * Router settings page view model with no state or logic of its own; it only joins the base page
 * view model to the router settings page interface.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	/// <summary>
	/// 路由设置界面ViewModel
	/// </summary>
	public class RouterSettingViewModel : BasePageViewModel, IRouterSettingPageViewModel
	{
		#region 构造方法

		public RouterSettingViewModel()
		{
		}

		#endregion
	}
}
