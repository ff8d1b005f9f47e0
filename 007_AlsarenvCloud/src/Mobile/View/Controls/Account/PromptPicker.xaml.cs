/*
 * A Xamarin.Forms stack layout that pairs a prompt label with a Picker and exposes three bindable
 * properties. The constructor binds the Picker's ItemsSource and SelectedItem to this control's
 * Items and Selected. Change callbacks also write new Items and Selected values straight into the
 * Picker. PromptText reaches the label only through its change callback, so a blank value leaves
 * the label's earlier text in place.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account
{
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class PromptPicker : StackLayout
	{
        public System.Collections.IEnumerable Items
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsProperty); }
            set
            {
                SetValue(ItemsProperty, value);
            }
        }

        public object Selected
        {
            get { return GetValue(SelectedProperty); }
            set
            {
                SetValue(SelectedProperty, value);
            }
        }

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
        public PromptPicker()
        {
            InitializeComponent();

            // Each binding uses this control as its Source, so it works whatever the
            // BindingContext is. These bindings must come after InitializeComponent, because that
            // call creates CustomPicker.
            CustomPicker.SetBinding(Picker.ItemsSourceProperty, new Xamarin.Forms.Binding("Items") { Source = this });
            CustomPicker.SetBinding(Picker.SelectedItemProperty, new Xamarin.Forms.Binding("Selected") { Source = this });
        }

        /// <summary>
        /// The default is string.Empty, and a change callback only runs on a change, so the label
        /// keeps its XAML text until a non-blank prompt is set.
        /// </summary>
        public static readonly BindableProperty PromptTextProperty =
            BindableProperty.Create(
                            propertyName: "PromptText",
                            returnType: typeof(string),
                            defaultValue: string.Empty,
                            defaultBindingMode: BindingMode.TwoWay,
                            validateValue: null,
                            propertyChanged: OnPromptTextPropertyChanged,
                            propertyChanging: null,
                            coerceValue: null,
                            declaringType: typeof(PromptPicker),
                            defaultValueCreator: null);

        /// <summary>
        /// Null, empty or whitespace text is ignored. For example, setting "Region" and then ""
        /// leaves the label showing "Region".
        /// </summary>
        static void OnPromptTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var picker = bindable as PromptPicker;
            if (picker != null)
            {
                var text = newvalue as string;

                if (!string.IsNullOrWhiteSpace(text))
                {
                    picker.PromptLabel.Text = text;
                }
            }
        }

        /// <summary>
        /// OneWayToSource means a binding on Selected writes this control's value out to its source
        /// rather than reading from it.
        /// </summary>
        public static BindableProperty SelectedProperty = BindableProperty.Create(
                            propertyName: "Selected",
                            returnType: typeof(object),
                            declaringType: typeof(PromptPicker),
                            propertyChanged: OnSelectedPropertyChanged,
                            defaultBindingMode: BindingMode.OneWayToSource);

        /// <summary>
        /// The Picker is updated here as well as through the constructor's binding, so a new
        /// Selected value shows at once.
        /// </summary>
        static void OnSelectedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var picker = bindable as PromptPicker;
            if (picker != null)
            {
                picker.CustomPicker.SelectedItem = newvalue;
            }
        }

        public static BindableProperty ItemsProperty = BindableProperty.Create(
                            propertyName: "Items",
                            returnType: typeof(System.Collections.IEnumerable),
                            declaringType: typeof(PromptPicker),
                            defaultValue: null,
                            defaultBindingMode: BindingMode.TwoWay,
                            validateValue: null,
                            propertyChanged: OnItemsPropertyChanged,
                            propertyChanging: null,
                            coerceValue: null,
                            defaultValueCreator: null);

        /// <summary>
        /// Only a non-empty IList passes this check. A null value, an empty list, or an enumerable
        /// that is not an IList is skipped here. For example, a list of three names is assigned,
        /// while an empty list leaves the current items.
        /// </summary>
        static void OnItemsPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var picker = bindable as PromptPicker;
            if (picker != null)
            {
                var items = newvalue as System.Collections.IList;

                if (items != null && items.Count > 0)
                    picker.CustomPicker.ItemsSource = items;
            }
        }
	}
}
