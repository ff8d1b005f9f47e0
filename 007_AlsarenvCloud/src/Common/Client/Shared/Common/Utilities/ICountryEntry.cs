/*
 * Anything that carries a settable country region value.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Utilities
{
    public interface ICountryEntry
    {
        /// <summary>
        /// 国家
        /// </summary>
        RegionData Country { get; set; }
    }
}
