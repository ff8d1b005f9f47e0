/*
 * Second guider item, named "2". Selecting it activates the current shape's end guider. It becomes
 * visible and selected when that guider reports active, and it hides and deselects on each new
 * shape.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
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
