/*
 * Maps points given in image pixels onto the canvas by scaling with the ratio of the region size
 * to the image size, then offsetting by the region's top-left corner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class CarotidMeasurePointsConverter
    {
        public static List<MeasureCarotidPoint> ConvertPointsIntimaToCanvas(IList<Point> dPoints, IntRect regionRect, int imageWidth, int imageHeight)
        {
            var proportionX = (float) regionRect.Width / imageWidth;
            var proportionY = (float) regionRect.Height / imageHeight;
            var resultList = new List<MeasureCarotidPoint>();
            foreach (var point in dPoints)
            {
                // Each coordinate is scaled, floored, moved up by one and capped at the last pixel
                // inside the region. With region width 450 and image width 900, x 100 gives
                // floor(50)+1 = 51, while x 899 gives 450, which is capped to 449; Left is then
                // added.
                double x = Math.Min(Math.Floor(point.X * proportionX) + 1, regionRect.Width - 1);
                double y = Math.Min(Math.Floor(point.Y * proportionY) + 1, regionRect.Height - 1);

                var newPoint = new MeasureCarotidPoint(x + regionRect.Left, y + regionRect.Top);
                resultList.Add(newPoint);
            }
            return resultList;
        }
    }
}
