/*
 * Builds a RegionRect for an image from its first visual's Base logical coordinates and the
 * on-screen rectangle. The display mode picks what share of the rectangle and of the logical
 * region the base image occupies. The matching viewport comes from the area layout configuration.
 * Null comes back when the first visual is not 2D or has no Base area.
 */
using System.Drawing;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    internal class RegionRectCreator
    {
        public static RegionRect CreateRegionRect(AlsarenImage alsarenImage, Rectangle rectangle)
        {
            // Only the first visual is examined.
            var visual = alsarenImage.Visuals.FirstOrDefault();
            var visual2D = visual as Alsaren2DVisual;
            if (visual2D == null)
            {
                return null;
            }
    
            foreach (var logicalCoordinate in visual2D.LogicalCoordinates)
            {
                if (logicalCoordinate.Key == AlsarenVisualAreaType.Base)
                {
                    var xUnit = logicalCoordinate.Value.XUnit;
                    var yUnit = logicalCoordinate.Value.YUnit;
                    var logicalRegion = logicalCoordinate.Value.Region;
                    var imageWidth = rectangle.Width;
                    var imageHeight = rectangle.Height;
                    var width = logicalRegion.Width;
                    var height = logicalRegion.Height;

                    // Each split keeps the same fraction on screen and in logical units. Rectangle
                    // sizes are ints, so Height 301 under RH_2 gives 301/3*2 = 200. LHT yields a
                    // zero-size screen area, and any other mode keeps the full size.
                    switch (visual.DisplayMode)
                    {
                        case AlsarenDisplayMode.RH:
                            imageHeight = rectangle.Height / 3;
                            height = logicalRegion.Height / 3;
                            break;
                        case AlsarenDisplayMode.RH_2:
                            imageHeight = rectangle.Height / 3 * 2;
                            height = logicalRegion.Height / 3 * 2;
                            break;
                        case AlsarenDisplayMode.RH_LH:
                            imageHeight = rectangle.Height / 2;
                            height = logicalRegion.Height / 2;
                            break;
                        case AlsarenDisplayMode.LH:
                            imageWidth = rectangle.Width / 2;
                            width = logicalRegion.Width / 2;
                            break;
                        case AlsarenDisplayMode.LH_2:
                            imageWidth = rectangle.Width / 3 * 2;
                            width = logicalRegion.Width / 3 * 2;
                            break;
                        case AlsarenDisplayMode.LHT:
                            imageWidth = 0;
                            imageHeight = 0;
                            break;
                    }

                    var layoutViewPorts = LayoutInitialize.Instance.GetViewPorts("Alsaren_View_AreaLayouts", "B");
                    // First throws if no configured viewport has this display mode, and a null
                    // list gives a null viewport.
                    var viewPort = layoutViewPorts?.First(m => m.DisplayMode == visual.DisplayMode);

                    // In the constructor's order, physical height comes before width and top comes
                    // before left.
                    return new RegionRect(viewPort, height, width, xUnit, yUnit, rectangle.Top, rectangle.Left, imageWidth, imageHeight);
                }
            }
            return null;
        }
    }

}
