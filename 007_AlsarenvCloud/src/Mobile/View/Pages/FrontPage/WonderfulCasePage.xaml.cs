/*
 * Declares a page whose controls come from compiled XAML, plus a bare view that carries one
 * bindable URL string for binding.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WonderfulCasePage : PrimaryContentPage
    {
      public WonderfulCasePage ()
        {
            // Builds the controls declared in the matching XAML, so it must run before any of them
            // are used.
            this.InitializeComponent ();
        }
    }
    public class WonfulCaseWebView : Xamarin.Forms.View
    {
        /// <summary>
        /// Defaults to an empty string, so an unbound view reads empty rather than null.
        /// </summary>
        public static readonly BindableProperty WonderfulCaseUrlProperty = BindableProperty.Create(propertyName: "WonderfulCaseUrl",
                                                         returnType: typeof(string),
                                                         declaringType: typeof(WonfulCaseWebView),
                                                         defaultBindingMode: BindingMode.OneWay,
                                                         defaultValue: string.Empty);

        public string WonderfulCaseUrl
        {
            get => (string)GetValue(WonderfulCaseUrlProperty);
            // Routes through SetValue so bindings and change notifications see each new value.
            set => SetValue(WonderfulCaseUrlProperty, value);
        }
    }
}
