/*
 * Holds the plaque part of a carotid AI measurement as settable values; any value left unset keeps
 * its default: false, zero or the enum's zero value.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// Plaque finding of the carotid AI measurement.
    /// </summary>
    public class PlaqueResult
    {
        public bool IsSuccess { get; set; }
        public PlaqueCountType PlaqueCountType { get; set; }
        public PlaqueType PlaqueType { get; set; }
        public float PlaqueWidth { get; set; }
        public float PlaqueHeight { get; set; }
        public float Stenosis { get; set; }
    }
}
