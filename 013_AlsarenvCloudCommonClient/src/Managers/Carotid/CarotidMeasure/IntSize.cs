/*
 * Mutable width and height pair in whole pixels.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public struct IntSize
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
