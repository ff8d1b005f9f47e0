// Stands in for Syncfusion.SfComboBox.XForms (SfComboBox): a Xamarin.Forms Picker over DataSource; SelectedItem is
// two-way, as the Picker's is.
using System.Collections;
using System.Linq;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.XForms.ComboBox;assembly=Syncfusion.SfComboBox.XForms", "Syncfusion.XForms.ComboBox")]

namespace Syncfusion.XForms.ComboBox
{
    public class SfComboBox : Picker
    {
        public static readonly BindableProperty DataSourceProperty = Bindable.Create<SfComboBox, IEnumerable>(nameof(DataSource),
            changed: (c, o, n) => c.ItemsSource = n as IList ?? (n as IEnumerable)?.Cast<object>().ToList());
        /// <summary>
        /// IsEditableMode is only stored here, and the Picker never lets the user type text, unlike
        /// Syncfusion's combo box, which accepts typed input in editable mode.
        /// </summary>
        public static readonly BindableProperty IsEditableModeProperty = Bindable.Create<SfComboBox, bool>(nameof(IsEditableMode));
        public static readonly BindableProperty MaximumDropDownHeightProperty = Bindable.Create<SfComboBox, double>(nameof(MaximumDropDownHeight), 400d);

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public bool IsEditableMode { get => (bool)GetValue(IsEditableModeProperty); set => SetValue(IsEditableModeProperty, value); }
        public double MaximumDropDownHeight { get => (double)GetValue(MaximumDropDownHeightProperty); set => SetValue(MaximumDropDownHeightProperty, value); }
    }
}
