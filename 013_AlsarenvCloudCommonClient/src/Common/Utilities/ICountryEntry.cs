/*
 * Declares an entry that exposes a settable RegionData named Country.
 */
namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public interface ICountryEntry
    {
         RegionData  Country { get; set; }
    }

}
