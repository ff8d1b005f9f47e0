/*
 * A framed control that shows two text lines, one above the other. Each label's text follows the
 * AboveText or BelowText bindable property, so callers can set or bind both from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BorderItem : Frame
    {
        /// <summary>
        /// Registered as two-way with an empty-string default, so a bound source gets changes back
        /// and the labels start blank.
        /// </summary>
        public static readonly BindableProperty AboveTextProperty =
            BindableProperty.Create("AboveText", typeof(string), typeof(BorderItem), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// Registered under the name BelowText, which the constructor's binding path reaches
        /// through the BelowText accessor.
        /// </summary>
        public static readonly BindableProperty BelowTextTextProperty =
            BindableProperty.Create("BelowText", typeof(string), typeof(BorderItem), string.Empty, BindingMode.TwoWay);

        public object AboveText
        {
            get => GetValue(AboveTextProperty);
            set => SetValue(AboveTextProperty, value); 
        }
    
        public object BelowText
        {
            get => GetValue(BelowTextTextProperty);
            set => SetValue(BelowTextTextProperty, value);
        }
        
        public BorderItem()
        {
            // Must run first, because it creates the two named labels that the bindings below
            // attach to.
            InitializeComponent();

            // Binding with this control as the source makes the label update whenever the bindable
            // property changes.
            AboveTextLabel.SetBinding(Label.TextProperty, new Binding("AboveText", source: this));

            BelowTextLabel.SetBinding(Label.TextProperty, new Binding("BelowText", source: this));
        }
    }
}
