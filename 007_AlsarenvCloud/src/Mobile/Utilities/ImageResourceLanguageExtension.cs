/*
 * Works like ImageResourceExtension but picks a language-specific image: when
 * TranslateHelper.CurrentLanguage is not "Chinese" the name gets an "En" suffix.
 */
#region

using System;

using Alsaren.IUS.Common.Utilities;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    [ContentProperty(nameof(Source))]
    internal class ImageResourceLanguageExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public bool CreateFile { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;

            if (TranslateHelper.CurrentLanguage != "Chinese")
            {
                Source += "En";
            }

            // The suffixed name then goes through the same createFile and Velrilor handling, e.g.
            // LogoFull becomes LogoFullEn, which is in the Velrilor list.
            return ImageResourceHelper.GetImageSource(Source, CreateFile);
        }
    }
}
