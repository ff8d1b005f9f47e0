/*
 * XAML markup extension that returns the TranslateHelper translation of Text once, when the markup
 * is loaded; null or empty Text gives an empty string without a lookup.
 */
#region

using System;

using Alsaren.IUS.Common.Utilities;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
   [ContentProperty(nameof(Text))]
    public class TranslateExtension:IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return string.IsNullOrEmpty(Text) ? string.Empty : TranslateHelper.Translate(Text);
        }
    }
}
