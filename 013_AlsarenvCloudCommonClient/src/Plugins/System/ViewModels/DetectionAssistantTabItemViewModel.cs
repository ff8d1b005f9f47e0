/*
 * Tab that hosts a DetectionAssistantViewModel built in non-guide mode. Switching the tab on or
 * off passes its Active state down, so the tests start or stop with it.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	public class DetectionAssistantTabItemViewModel : TabItemViewModel
	{
		public DetectionAssistantViewModel DetectionAssistant { get; }

		public DetectionAssistantTabItemViewModel(bool isCartSystem)
			: base("DetectionAssistant")
		{
			DetectionAssistant = new DetectionAssistantViewModel(isCartSystem, false);
		}

		protected override void OnActiveChanged()
		{
			base.OnActiveChanged();
			DetectionAssistant.Active = base.Active;
		}
	}
}
