using System;
using System.Reflection;
using System.Resources;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace vCloud.Helpers
{
    /// <summary>
    /// Translate extension.
    /// see: http://forums.xamarin.com/discussion/11018/xamarin-forms-multi-language-i18n
    /// e.g. 
    /// labelWelcom.Text="{i18n:Translate WelcomeString}";
    ///
    /// XAML:
    /// Add:   xmlns:local="clr-namespace:vCloud.Helpers;assembly=vCloud"
    /// label Text="{local:Translate WelcomeString}
    /// </summary>
    [ContentProperty ("Text")]
	public class TranslateExtension : IMarkupExtension
	{
        /// <summary>
        /// Constructor of TranslateExtension.
        /// </summary>
        public TranslateExtension ()
		{
			// Only iOS and Android get the current culture; elsewhere ci stays null and the lookup
			// falls back to the resource manager's current UI culture.
			if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android) {
                ci = CrossMultilingual.Current.CurrentCultureInfo;
			}
		}

        private readonly System.Globalization.CultureInfo ci;
        /// <summary>
        /// The resource id.
        /// </summary>
        const string ResourceId = "vCloud.Resources.AppResources";

        /// <summary>
        /// Lazy so the resource manager is built once, on first use, and shared by every instance.
        /// </summary>
        static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(() =>
			new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
       public string Text { get; set; }

        /// <summary>
        /// Provides the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="serviceProvider">Service provider.</param>
		public object ProvideValue(IServiceProvider serviceProvider)
		{
			// A missing Text key yields an empty string rather than a failed lookup.
			if (Text == null) {
				return string.Empty;
			}
            
            var translation = ResMgr.Value.GetString(Text, ci);
			if (translation == null)
			{
				// An untranslated key is shown as-is so the gap is visible on screen.
				translation = Text; // returns the key, which GETS DISPLAYED TO THE USER
			}
			return translation;
		}
    }
}
