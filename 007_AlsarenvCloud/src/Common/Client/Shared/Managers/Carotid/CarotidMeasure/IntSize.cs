/*
 * Integer width and height, used for image and canvas sizes.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public struct IntSize
  {
    public int Width { get; set; }
    public int Height { get; set; }
  }
}
