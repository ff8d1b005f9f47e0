/*
 * Shows a reminder message in a Grid-based control: the bindable RemindText property forwards each
 * new non-blank value to the label defined in the XAML, so bindings or setters update the visible
 * text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{ 
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class RemindView : Grid
  {
    public static readonly BindableProperty RemindTextProperty =
      BindableProperty.Create(nameof(RemindText),
          typeof(string),
          typeof(RemindView),
          propertyChanged: OnRemindTextPropertyChanged,
          defaultValue:string.Empty);

    public string RemindText
    {
      set
      {
        SetValue(RemindTextProperty, value);
      }
      get
      {
        return (string)GetValue(RemindTextProperty);
      }
    }

    public RemindView()
    {
      // Builds the XAML content, including RemindLabel, which the change callback writes to.
      InitializeComponent();
    }

    private static void OnRemindTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
      var remindviewControl = bindable as RemindView;

      if (remindviewControl != null)
      {
        var text = newvalue as string;

        // Null, empty or whitespace-only values are ignored, so the label keeps whatever text it
        // last showed.
        if (!string.IsNullOrWhiteSpace(text))
        {
          remindviewControl.RemindLabel.Text = text;
        }
      }
    }
  }
}
