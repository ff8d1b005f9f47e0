using System;
using System.Globalization;
using System.Resources;

namespace vCloud.Resources
{
    /// <summary>
    /// The texts of a resource class in one language, for XAML bindings such as Resources[Key].
    /// </summary>
    public class LocalizedResources
    {
        readonly ResourceManager resourceManager;
        readonly CultureInfo culture;

        public LocalizedResources(Type resource, string language)
        {
            resourceManager = new ResourceManager(resource);
            // An empty name (the parent of a neutral culture such as "tr") means the app's current culture.
            culture = string.IsNullOrEmpty(language) ? AppResources.Culture : new CultureInfo(language);
        }

        public string this[string key] => resourceManager.GetString(key, culture);
    }
}
