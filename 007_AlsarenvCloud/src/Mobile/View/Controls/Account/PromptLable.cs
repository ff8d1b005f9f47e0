/*
 * Shows two labels, PromptLabel and PrimaryLabel, whose text comes from the bindable properties
 * PromptText and LabelText. Each property has a static change handler that copies a new value into
 * its label. The labels are built from the class's XAML by InitializeComponent in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromptLable : StackLayout
    {
        /// <summary>
        /// The handler does not run for the empty default, so the label keeps its XAML text until a
        /// non-blank value is set.
        /// </summary>
        public static readonly BindableProperty PromptTextProperty = BindableProperty.Create(
            propertyName: nameof(PromptText),
            returnType: typeof(string),
            declaringType: typeof(PromptEntry),
            defaultValue: string.Empty,propertyChanged: OnPromptTextPropertyChanged);
        public string PromptText
        {
            get
            {
                return (string)GetValue(PromptTextProperty);
            }
            set
            {
                SetValue(PromptTextProperty, value);
            }
        }

        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(
            propertyName: nameof(LabelText),
            returnType: typeof(string),
            declaringType: typeof(PromptEntry),
            defaultValue: string.Empty, propertyChanged: OnLabelTextPropertyChanged);
        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        public PromptLable()
        {
            InitializeComponent();
        }

        private static void OnPromptTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is PromptLable view && newvalue is string text)
            {
                // Null, empty or whitespace values are ignored, so the label keeps its last
                // non-blank text. For example, setting "Name" and then "" still shows "Name".
                if (!string.IsNullOrWhiteSpace(text))
                {
                    view.PromptLabel.Text = text;
                }
            }
        }

        private static void OnLabelTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is PromptLable view && newvalue is string text)
            {
                // The same rule applies to PrimaryLabel: a blank LabelText never clears it.
                if (!string.IsNullOrWhiteSpace(text))
                {
                    view.PrimaryLabel.Text = text;
                }
            }
        }

    }
}
