// Stands in for the Plugin.Multilingual package (CrossMultilingual): the app's current culture, which is also the
// process's UI culture.
using System.Globalization;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static MultilingualImplementation Current { get; } = new MultilingualImplementation();
    }

    public class MultilingualImplementation
    {
        public CultureInfo CurrentCultureInfo
        {
            get => CultureInfo.DefaultThreadCurrentUICulture ?? CultureInfo.CurrentUICulture;
            set => CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = value;
        }
    }
}
