using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.LoginAndRegister
{
    /// <summary>
    /// A group of ControlTabButtons (placed in a layout that is its content); SelectedTabButton
    /// is the one tapped last.
    /// </summary>
    public class ControlTabs : ContentView
    {
        public static readonly BindableProperty SelectedTabButtonProperty = BindableProperty.Create(nameof(SelectedTabButton), typeof(ControlTabButton), typeof(ControlTabs), null, BindingMode.TwoWay);

        public ControlTabButton SelectedTabButton { get => (ControlTabButton)GetValue(SelectedTabButtonProperty); set => SetValue(SelectedTabButtonProperty, value); }
    }

    /// <summary>
    /// The content of one tab of a ControlTabs group.
    /// </summary>
    public class ControlTab : ContentView
    {
    }
}
