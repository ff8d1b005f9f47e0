namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    /// <summary>
    /// Shows "1" (as EndItemControllerViewModel shows "2", for CrossGuiderControllerViewModel): choosing
    /// it moves the start guide of the shape; it is shown and selected when a new shape begins and hidden once the
    /// end guide is active.
    /// </summary>
    public class StartItemControllerViewModel : ControllerBaseItemViewModel
    {
        public StartItemControllerViewModel() : base("1")
        {
        }

        protected override void ChangeSelectedCrossGuider()
        {
            Shape.ActiveStartCrossGuider();
        }

        protected override void OnEndCrossGuiderActive()
        {
            IsVisible = true;
            IsSelected = false;
        }

        protected override void OnNewShapeAssigned()
        {
            IsVisible = true;
            IsSelected = true;
        }
    }
}
