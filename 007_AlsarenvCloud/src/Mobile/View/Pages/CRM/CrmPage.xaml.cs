/*
 * Pairs a CRM page, whose layout comes entirely from XAML compiled at build time, with a bare view
 * type that holds one bindable URL string. The view draws nothing itself and only exposes that
 * value to bindings.
 */
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.CRM
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrmPage : PrimaryContentPage
    {
        #region [Constructor]

        public CrmPage()
        {
            // Builds the page's element tree from its compiled XAML, so it must run before any
            // named element is used.
            this.InitializeComponent();
        }

        #endregion

    }

    public class CrmWebView : Xamarin.Forms.View
    {
        /// <summary>
        /// Two-way by default with an empty-string default, so a bound source also receives values
        /// written through the setter.
        /// </summary>
        public static readonly BindableProperty CrmUrlProperty =
             BindableProperty.Create(
                    propertyName: "CrmUr",
                    returnType: typeof(string),
                    declaringType: typeof(CrmWebView),
                    defaultValue: string.Empty,
                    defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Goes through GetValue/SetValue so bindings, styles and change notifications all share
        /// one stored value.
        /// </summary>
        public string CrmUrl
        {
            get => (string)this.GetValue(CrmUrlProperty);
            set => this.SetValue(CrmUrlProperty, value);
        }
    }
}
