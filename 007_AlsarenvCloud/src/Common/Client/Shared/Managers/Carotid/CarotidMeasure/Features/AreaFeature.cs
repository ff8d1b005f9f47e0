/*
 * Measures the area enclosed by a traced outline of points. Each change to the point list
 * recomputes the area. Before doing so, it checks whether the last point has come back near the
 * first, and raises AutoFinished if so.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class AreaFeature : CarotidMeasureFeature
    {
        public event EventHandler AutoFinished;
        private readonly float _x, _y;
        private const int BasePointCounts = 8;
        /// <summary>
        /// Both axis gaps between the first and the last point must be under this, measured in
        /// unscaled point coordinates.
        /// </summary>
        private const float DValue = 1.5f;

        public AreaFeature()
        {
            Unit += "²";
            _x = ImageSize.Width / (float) ImageRegionSize.Width;
            _y = ImageSize.Height / (float) ImageRegionSize.Height;
        }

        /// <summary>
        /// Runs on each recalculation, so AutoFinished may be raised again on later changes while
        /// the two ends stay close.
        /// </summary>
        private void CheckIsAutoFinished()
        {
            if (InnerPoints.Count < BasePointCounts)
            {
                return;
            }

            var firstPoint = InnerPoints[0];
            var lastPoint = InnerPoints.LastOrDefault();
            if (lastPoint == null)
            {
                return;
            }

            if (Math.Abs(firstPoint.X - lastPoint.X) < DValue && Math.Abs(firstPoint.Y - lastPoint.Y) < DValue)
            {
                AutoFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void CalculateResultValue()
        {
            CheckIsAutoFinished();
            // Sums the doubled signed areas of triangles fanned from the first point. For the
            // square (0,0),(2,0),(2,2),(0,2) at scale 1, the terms are 0, 4 and 4, for a total of
            // 8 and an area of 4.
            double total = 0;
            var measureCarotidPoint = InnerPoints[0];
            var x1 = measureCarotidPoint.X * _x;
            var y1 = measureCarotidPoint.Y * _y;

            //使用了格林（Green）公式,由公式我们知道，求封闭区域的面积我们只需要顺序求出该区域所有边界点坐标，带入公式，除以2后再取绝对值即可得到。
            //还可以直接得到一个区域顺逆时针方向，根据面积的负正表示，负表示顺时针，正表示反之。
            for (var i = 0; i < InnerPoints.Count - 1; i++)
            {
                var x2 = InnerPoints[i].X * _x;
                var y2 = InnerPoints[i].Y * _y;
                var x3 = InnerPoints[i + 1].X * _x;
                var y3 = InnerPoints[i + 1].Y * _y;
                total = total + x1 * y2 - y1 * x2 + y1 * x3 - x1 * y3 + x2 * y3 - x3 * y2;
            }

            // Rounded to two places in scaled pixel units, then multiplied by MeterPerPixel
            // squared.
            var result = Math.Round(Math.Abs(-total / 2), 2);
            //取绝对值返回实际的面积值
            ResultValue = result * Math.Pow(MeterPerPixel, 2);
        }
    }
}
