/*
 * Derives the logical tissue region of an Alsaren image and the on-screen area it occupies, as
 * used by DrawManager. Only the first visual counts, and only when it is a 2D visual with a Tissue
 * entry in its logical coordinates; otherwise the result is null. In split display modes the
 * fitted image size and logical region size are cut to the part one sub-image takes. The matching
 * view port comes from the B layout held by LayoutInitialize.
 */
using System.Drawing;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Common.Vid2.Visuals;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical
{
    class RegionRectCreator
    {
        public static RegionRect CreateRegionRect(AlsarenImage alsarenImage, Rectangle rectangle)
        {
            var visual = alsarenImage.Visuals.FirstOrDefault();
            if (visual is Alsaren2DVisual visual2D)
            {
                // 绘制变换的种类(全屏缩放、上下切换、左右对比)
                
                var logicCoordinates = visual2D.LogicalCoordinates;

                // The method returns from the first Tissue entry, so other area types are never
                // used.
                foreach (var logicCoordinate in logicCoordinates)
                {
                    if (logicCoordinate.Key == AlsarenVisualAreaType.Tissue)
                    {
                        var logicCoordinateValue = logicCoordinate.Value;

                        var xUnit = logicCoordinateValue.XUnit;
                        var yUnit = logicCoordinateValue.YUnit;

                        //逻辑区域
                        var region = logicCoordinateValue.Region;

                        //逻辑区域 图像区域
                        var imageWidth = rectangle.Width;
                        var imageHeight = rectangle.Height;

                        //逻辑区域的宽高 Width
                        double logicRegionWidth = region.Width;
                        double logicRegionHeight = region.Height;
                        // Image sizes are int and logical sizes double, so only the pixel value
                        // truncates: for UpDown23B with height 601 the image becomes 601/3*2 = 400
                        // while the logical height becomes about 400.67. Modes not listed keep
                        // full sizes, and FullOther zeroes the image size, which leads DrawManager
                        // to disable drawing.
                        switch (visual2D.DisplayMode)
                        {
                            case AlsarenDisplayMode.UpDown13B:
                                imageHeight = imageHeight / 3;
                                logicRegionHeight = logicRegionHeight / 3;
                                break;
                            case AlsarenDisplayMode.UpDown23B:
                                imageHeight = (imageHeight / 3) * 2;
                                logicRegionHeight = (logicRegionHeight / 3) * 2;
                                break;
                            case AlsarenDisplayMode.UpDownHalfHalf:
                                imageHeight = imageHeight / 2;
                                logicRegionHeight = logicRegionHeight / 2;
                                break;
                            case AlsarenDisplayMode.SideBySideHalfHalf:
                                imageWidth = imageWidth / 2;
                                logicRegionWidth = logicRegionWidth / 2;
                                break;
                            case AlsarenDisplayMode.SideBySide14BOther:
                                imageWidth = (imageWidth / 3) * 2;
                                logicRegionWidth = (logicRegionWidth / 3) * 2;
                                break;
                            case AlsarenDisplayMode.FullOther:
                                imageWidth = 0;
                                imageHeight = 0;

                                break;
                        }

                        //获取逻辑区域左上角的点
                        var layoutViewPorts = LayoutInitialize.Instance.GetViewPorts("Alsaren_View_AreaLayouts", "B");


                        // First throws InvalidOperationException when no view port has this
                        // display mode, while a null list yields a null view port.
                        var viewPort = layoutViewPorts?.First(m => m.DisplayMode == visual2D.DisplayMode);

                        // Top and Left of the fitted rectangle pass through unchanged, so the
                        // region keeps the rectangle's offset even when only part of its width or
                        // height is used.
                        return new RegionRect(viewPort, logicRegionHeight, logicRegionWidth, xUnit, yUnit, rectangle.Top,
                                rectangle.Left, imageWidth, imageHeight);

                    }
                }


            }

            return null;
        }
    }
}
