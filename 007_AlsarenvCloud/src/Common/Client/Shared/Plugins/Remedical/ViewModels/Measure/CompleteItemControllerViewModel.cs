/*
 * Finish button for a measurement: it stays hidden until the tracked shape's end cross guider
 * becomes active, and selecting it finishes that shape and starts another of the same type.
 */
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Measure
{
	class CompleteItemControllerViewModel : ControllerBaseItemViewModel
	{
		public CompleteItemControllerViewModel() : base(TranslateHelper.Translate("Finish"))
		{
			IsVisible = false;
		}

		protected override void ChangeSelectedCrossGuider()
		{
			Shape.Finished();
			DrawManager.StartNewShape(Shape.GetType());
		}

		protected override void OnEndCrossGuiderActive()
		{
			IsVisible = true;
		}

		protected override void OnNewShapeAssigned()
		{
			IsVisible = false;
			IsSelected = false;
		}
	}
}
