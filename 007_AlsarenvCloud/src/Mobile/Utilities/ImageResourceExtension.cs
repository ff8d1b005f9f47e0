/*
 * Lets XAML name an image resource inline, as content or through Source, and passes it with the
 * CreateFile flag to ImageResourceHelper; a null Source gives no image.
 */
#region

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    [ContentProperty(nameof(Source))]
    internal class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public bool CreateFile { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;

            return ImageResourceHelper.GetImageSource(Source, CreateFile);
        }
    }
}
