/*
 * Hidden finish item of the guider controller. It appears once the current shape reports its end
 * guider active, and it hides and deselects when a new shape is assigned. When selected, it
 * finishes the shape and starts another shape of the same runtime type.
 */
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    internal class CompleteItemControllerViewModel : ControllerBaseItemViewModel
    {
        public CompleteItemControllerViewModel()
            : base(TranslateHelper.Translate("Finish"))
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
