// Stands in for Syncfusion.Buttons.XForms (SfButton, SfCheckBox, SfRadioGroup): Xamarin.Forms buttons; a click on a
// checkable SfButton or on an SfCheckBox flips IsChecked, and SfCheckBox raises StateChanged when IsChecked changes.
using System;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.XForms.Buttons;assembly=Syncfusion.Buttons.XForms", "Syncfusion.XForms.Buttons")]

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
        public static readonly BindableProperty IsCheckableProperty = Bindable.Create<SfButton, bool>(nameof(IsCheckable));
        public static readonly BindableProperty IsCheckedProperty = Bindable.Create<SfButton, bool>(nameof(IsChecked), mode: BindingMode.TwoWay);
        public static readonly BindableProperty ShowIconProperty = Bindable.Create<SfButton, bool>(nameof(ShowIcon));
        public static readonly BindableProperty ImageWidthProperty = Bindable.Create<SfButton, double>(nameof(ImageWidth), -1d);
        public static readonly BindableProperty PressedBackgroundColorProperty = Bindable.Create<SfButton, Color>(nameof(PressedBackgroundColor), Color.Default);
        public static readonly BindableProperty HasShadowProperty = Bindable.Create<SfButton, bool>(nameof(HasShadow));

        public SfButton()
        {
            Clicked += (s, e) =>
            {
                if (IsCheckable)
                    IsChecked = !IsChecked;
            };
        }

        public bool IsCheckable { get => (bool)GetValue(IsCheckableProperty); set => SetValue(IsCheckableProperty, value); }
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public bool ShowIcon { get => (bool)GetValue(ShowIconProperty); set => SetValue(ShowIconProperty, value); }
        public double ImageWidth { get => (double)GetValue(ImageWidthProperty); set => SetValue(ImageWidthProperty, value); }
        public Color PressedBackgroundColor { get => (Color)GetValue(PressedBackgroundColorProperty); set => SetValue(PressedBackgroundColorProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
    }

    /// <summary>
    /// The real SfCheckBox draws a check box beside its text. This one is a plain Button that shows
    /// only its Text, and CheckedColor and UncheckedColor are never read.
    /// </summary>
    public class SfCheckBox : Button
    {
        public static readonly BindableProperty IsCheckedProperty = Bindable.Create<SfCheckBox, bool?>(nameof(IsChecked), false, BindingMode.TwoWay,
            (box, o, n) => box.StateChanged?.Invoke(box, new StateChangedEventArgs((bool?)n)));
        public static readonly BindableProperty CheckedColorProperty = Bindable.Create<SfCheckBox, Color>(nameof(CheckedColor), Color.Default);
        public static readonly BindableProperty UncheckedColorProperty = Bindable.Create<SfCheckBox, Color>(nameof(UncheckedColor), Color.Default);

        public SfCheckBox()
        {
            Clicked += (s, e) => IsChecked = IsChecked != true;
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public Color CheckedColor { get => (Color)GetValue(CheckedColorProperty); set => SetValue(CheckedColorProperty, value); }
        public Color UncheckedColor { get => (Color)GetValue(UncheckedColorProperty); set => SetValue(UncheckedColorProperty, value); }
    }

    public class StateChangedEventArgs : EventArgs
    {
        internal StateChangedEventArgs(bool? isChecked) => IsChecked = isChecked;

        public bool? IsChecked { get; }
    }

    /// <summary>Lays out its children in a stack, as the options of one question.</summary>
    public class SfRadioGroup : StackLayout
    {
    }
}

// Imported by the code, which uses nothing from it.
namespace Syncfusion.Buttons.XForms
{
    public static class ButtonsNamespace
    {
    }
}
