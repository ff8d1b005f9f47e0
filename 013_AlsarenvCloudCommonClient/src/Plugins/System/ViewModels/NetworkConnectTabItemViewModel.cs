/*
 * Tab item titled NetworkConnect with no behaviour of its own.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	public class NetworkConnectTabItemViewModel : TabItemViewModel
	{
		public NetworkConnectTabItemViewModel()
			: base("NetworkConnect")
		{
		}
	}
}
