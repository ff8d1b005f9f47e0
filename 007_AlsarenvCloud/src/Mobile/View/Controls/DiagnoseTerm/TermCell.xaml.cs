/*
 * Wraps a label named TermName behind two bindable properties, Text and TextColor, so that a
 * binding on the cell reaches the inner label. Each property's change callback copies the new
 * value onto TermName, and both properties default to one-way binding.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.DiagnoseTerm {
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class TermCell : Xamarin.Forms.ContentView {
        
        public static readonly Xamarin.Forms.BindableProperty TextProperty = Xamarin.Forms.BindableProperty.Create(propertyName: "Text", returnType: typeof(string), declaringType: typeof(TermCell), defaultValue: default(string), propertyChanged: OnTextPropertyChanged, defaultBindingMode: Xamarin.Forms.BindingMode.OneWay);

        public string Text {
            get { return (string)GetValue(TermCell.TextProperty); }
            set { SetValue(TermCell.TextProperty, value); }
        }
        
        /// <summary>
        /// Xamarin only runs the callback when the value differs from the current one, so until a
        /// different color is set, TermName keeps the color given in its XAML.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty TextColorProperty = Xamarin.Forms.BindableProperty.Create(propertyName: "TextColor", returnType: typeof(Xamarin.Forms.Color ), declaringType: typeof(TermCell), defaultValue: Xamarin.Forms.Color .Default, propertyChanged: OnTextColorPropertyChanged, defaultBindingMode: Xamarin.Forms.BindingMode.OneWay);

        public Xamarin.Forms.Color TextColor {
            get { return (Xamarin.Forms.Color )GetValue(TermCell.TextColorProperty); }
            set { SetValue(TermCell.TextColorProperty, value); }
        }
        
        public TermCell() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The callback is static and shared by every cell, so the cell is recovered from bindable;
        /// for any other object it does nothing.
        /// </summary>
        static void OnTextPropertyChanged(Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as TermCell;

            if(control != null){
                // Because of the as cast, a value that is not a string becomes null and clears the
                // label text.
                string newValue = newvalue as string;
                control.TermName.Text = newValue;
            }
        }

        static void OnTextColorPropertyChanged(Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as TermCell;

            Xamarin.Forms.Color newValue;

            // A value that is not a Color is ignored, and the label keeps its previous color.
            if (control != null && newvalue is Xamarin.Forms.Color)
            {
                newValue = (Xamarin.Forms.Color)newvalue;
                control.TermName.TextColor = newValue;
            }
        }
    }
}
