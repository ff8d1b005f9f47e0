/*
 * Measures the length of a straight line between points. Index 0 is the start and index 1 is the
 * moving current point. Once an end point is set it goes to index 2, and the distance is measured
 * to it instead.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class StraightLineFeature : CarotidMeasureFeature
    {
        public MeasureCarotidPoint CurrentPoint
        {
            get => InnerPoints[1];
            set => InnerPoints[1] = value;
        }

        public MeasureCarotidPoint EndPoint
        {
            get
            {
                // Fewer than three points means the line is still being drawn.
                if (InnerPoints.Count < 3)
                {
                    return null;
                }

                return InnerPoints[2];
            }
            set
            {
                // The constructor already adds two points, so this append lands at index 2.
                if (InnerPoints.Count < 3)
                {
                    InnerPoints.Add(value);
                }
                else
                {
                    InnerPoints[2] = value;
                }
            }
        }

        public MeasureCarotidPoint StartPoint
        {
            get => InnerPoints[0];
            set => InnerPoints[0] = value;
        }

       

        private readonly float _x, _y;

        public StraightLineFeature(MeasureCarotidPoint startPoint, MeasureCarotidPoint currentPoint)
        {
            InnerPoints.Add(startPoint);
            InnerPoints.Add(currentPoint);
            _x = ImageSize.Width / (float)ImageRegionSize.Width;
            _y = ImageSize.Height / (float)ImageRegionSize.Height;
        }


        protected override void CalculateResultValue()
        {
            double d;
            if (EndPoint != null)
            {
                // Each axis is scaled separately before the two are combined: start (0,0) and end
                // (3,4) at scale 1 give 5, which is then multiplied by MeterPerPixel.
                d = SqrtValue(Math.Abs(EndPoint.X * _x - StartPoint.X * _x), Math.Abs(EndPoint.Y * _y - StartPoint.Y * _y));
            }
            else
            {
                d = SqrtValue(Math.Abs(CurrentPoint.X * _x - StartPoint.X * _x), Math.Abs(CurrentPoint.Y * _y - StartPoint.Y * _y));
            }

            ResultValue = d * MeterPerPixel;
        }

        /// <summary>
        /// Hypotenuse of the two axis lengths, rounded to two decimals.
        /// </summary>
        private double SqrtValue(double value1, double value2)
        {
            return Math.Round(Math.Sqrt(Math.Pow(Math.Abs(value1), 2) + Math.Pow(Math.Abs(value2), 2)),2);
        }
    }
}
