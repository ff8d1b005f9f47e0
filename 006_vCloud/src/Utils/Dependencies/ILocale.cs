/*
 * Contract for reading the current locale as a string and applying it.
 */
namespace vCloud.Utils.Dependencies
{
    public interface ILocale
    {
		string GetCurrent();
		void SetLocale();
    }

}
