using System.Globalization;
using vCloud.Resources;

namespace vCloud.Helpers
{
    public class Locale
    {
        public static void LoadLocale(string languageCode)
        {
            // Throws on an unknown culture name; only AppResources lookups change.
            CultureInfo theCultureInfo = new CultureInfo(languageCode);
            AppResources.Culture = theCultureInfo;
        }
    }
}
