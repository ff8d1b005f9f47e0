/*
 * Maps points from an image of imageWidth by imageHeight onto a canvas region. Each axis is
 * scaled, shifted by one pixel and clamped inside the region, and the point is then offset by the
 * region's top-left corner.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
    public class CarotidMeasurePointsConverter
    {
        public static List<MeasureCarotidPoint> ConvertPointsIntimaToCanvas(IList<System.Drawing.Point> dPoints, IntRect regionRect, int imageWidth, int imageHeight)
        {
            var ratioW = (float)regionRect.Width / imageWidth;
            var ratioH = (float)regionRect.Height / imageHeight;

            var output = new List<MeasureCarotidPoint>();
            foreach (var point in dPoints)
            {
                // Example: with a region width of 200 and an image width of 400, X 399 gives
                // floor(199.5) + 1 = 200, which is clamped to 199 before Left is added.
                var x = System.Math.Min(System.Math.Floor(point.X * ratioW) + 1, regionRect.Width - 1);
                var y = System.Math.Min(System.Math.Floor(point.Y * ratioH) + 1, regionRect.Height - 1);

                var measurePoint = new MeasureCarotidPoint(x + regionRect.Left, y + regionRect.Top);
                output.Add(measurePoint);
            }
            return output;
        }
    }
}
