/*
 * Shows a hint string in a XAML-defined label: setting HintText, directly or through a binding,
 * stores it in a bindable property whose change callback copies the text into Lbl.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HintLabel : ContentView
    {

        /// <summary>
        /// Defaults to an empty string with one-way binding; each change runs
        /// OnTextPropertyChanged.
        /// </summary>
        public static readonly BindableProperty HintTextProperty =
            BindableProperty.Create(
                propertyName: "HintText",
                returnType: typeof(string),
                declaringType: typeof(HintLabel),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnTextPropertyChanged);
        static void OnTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // Ignores any bindable object that is not a HintLabel.
            if (!(bindable is HintLabel control))
                return;

            // A null value sets the label text to null.
            control.Lbl.Text = newvalue?.ToString();
        }
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }
        public HintLabel()
        {
            // Builds the XAML tree that creates Lbl.
            InitializeComponent();
        }
    }
}
