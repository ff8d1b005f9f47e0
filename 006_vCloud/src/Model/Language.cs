/*
 * Pairs a language's display name with its short name.
 */
namespace vCloud.Model
{
    public class Language
    {
        public string DisplayName { get; set; }

        public string ShortName { get; set; }
    }
}
