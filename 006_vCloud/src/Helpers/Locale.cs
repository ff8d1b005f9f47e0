/*
 * Switches the culture that AppResources uses for its lookups to the given language code.
 */
using System.Globalization;
using vCloud.Resources;

namespace vCloud.Helpers
{
    public class Locale
    {
        public static void LoadLocale(string languageCode)
        {
            AppResources.Culture = new CultureInfo(languageCode);
        }
    }
}
