/*
 * Button labelled "2" that activates the tracked shape's end cross guider; it resets for each new
 * shape and shows itself selected once that guider activates.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Measure
{
	public class EndItemControllerViewModel : ControllerBaseItemViewModel
	{
		public EndItemControllerViewModel() : base("2")
		{
		}

		protected override void ChangeSelectedCrossGuider()
		{
			Shape.ActiveEndCrossGuider();
		}

		protected override void OnEndCrossGuiderActive()
		{
			IsVisible = true;
			IsSelected = true;
		}

		protected override void OnNewShapeAssigned()
		{
			IsVisible = false;
			IsSelected = false;
		}
	}
}
