/*
 * Traces a closed outline on an image region and shows its area in physical units. Each Move of
 * the end or start cross guider adds a point at the tail or head of ScalePoints, skipping moves
 * within 20 of that end and recording an AutoFillLine for jumps longer than 60. When the guiders
 * meet again with at least three points, the shape ends itself and further moves are ignored.
 * DisplayValue recomputes the area from ScalePoints on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public class TraceArea : DrawingShape
    {
        public const int PointRadius = 5;
        private const int PointFarAwayDistance = 60;
        public List<TouchPoint> ScalePoints { get; }
        public List<AutoFillLine> AutoFillLines { get; }
        public bool IsAutoEnd { get; private set; }
        /// <summary>
        /// Compared against distances between real coordinates, not scaled point coordinates.
        /// </summary>
        private readonly int _pointNearbyDistance = 20;

        public TraceArea(int index, RegionRect regionRect) : base(index, regionRect)
        {
            AutoFillLines = new List<AutoFillLine>();
            ScalePoints = new List<TouchPoint>();
        }
        
        private string GetAreaUnit()
        {
            switch (RegionRect.XUnit)
            {
                case AlsarenUnit.Centimeter : return "cm²";
                case AlsarenUnit.Millimeter : return "mm²";
                default: return string.Empty;
            }
        }

        public override string DisplayValue
        {
            get
            {
                double areaValue = CalculateArea();
                // The area is right-aligned in 7 characters with three decimals, e.g. area 1.5 at
                // index 2 gives "2.<text>:  1.500 cm²"; it is already rounded to two places, so
                // the last decimal is 0.
                return string.Format("{0}.{1}:{2,7:f3} {3}", Index, TranslateHelper.Translate("TraceArea"), areaValue, GetAreaUnit());
            }
        }

        /// <summary>
        /// 计算面积
        /// </summary>
        /// <returns></returns>
        private double CalculateArea()
        {
            if (!ScalePoints.Any()){ return 0; }

            double partialArea = 0;

            double x1 = GetPhysicalX(ScalePoints[0]);
            double y1 = GetPhysicalY(ScalePoints[0]);

            // Splits the outline into a fan of triangles from the first point; each term is twice
            // the signed area of triangle (p0, p[i], p[i+1]), so the sum is twice the signed
            // polygon area. Fewer than three points leave the loop unrun and give 0. Example:
            // (0,0),(1,0),(1,1),(0,1) gives terms 1 and 1, sum 2, area 1.
            for (int i = 1; i < ScalePoints.Count - 1; i++)
            {
                double x2 = GetPhysicalX(ScalePoints[i]);
                double y2 = GetPhysicalY(ScalePoints[i]);
                double x3 = GetPhysicalX(ScalePoints[i+1]);
                double y3 = GetPhysicalY(ScalePoints[i+1]);

                partialArea += (x1 * y2 - y1 * x2) + (x3 * y1 - x1 * y3) + (x2 * y3 - x3 * y2);
            }

            // Abs makes the result the same whether the points run clockwise or counter-clockwise.
            var area = Math.Abs(-partialArea / 2);

            return Math.Round(area, 2);
        }

        private double GetPhysicalX(TouchPoint touchPoint)
        {
            return touchPoint.GetRealX(RegionRect) * RegionRect.XPhysicalPerPoint();
        }

        private double GetPhysicalY(TouchPoint touchPoint)
        {
            return touchPoint.GetRealY(RegionRect) * RegionRect.YPhysicalPerPoint();
        }

        public override void Move(float x, float y)
        {
            // Turns the touch position into a guider position: the offset of x from
            // RelativeTouchPoint is applied to RelativeStartTouchPoint.
            x = RelativeStartTouchPoint.X - (RelativeTouchPoint.X - x);
            y = RelativeStartTouchPoint.Y - (RelativeTouchPoint.Y - y);

            // An auto-ended shape, or an invalid end point, takes no more moves.
            if (IsAutoEnd || !IsValidEndPoint(x, y)) return;
            
            State = DrawingShapeState.Moving;
            SelectedCrossGuider.Move(x, y);

            if(EndCrossGuider == null) return;
            
            // Dragging the end guider extends the tail, dragging the start guider extends the
            // head.
            if (ReferenceEquals(SelectedCrossGuider, EndCrossGuider))
                InsertEnd(x, y);

            if (ReferenceEquals(SelectedCrossGuider, StartCrossGuider))
                InsertHeader(x, y);

            if (IsStartEndCrossGuiderNeerby()) AutoEnd();

            OnDisplayValueChanged();
        }

        private void InsertHeader(float x, float y)
        {
            Func<TouchPoint> choosePointFunc = () => ScalePoints.FirstOrDefault();
            Action addPointAction = () => { ScalePoints.Insert(0, new TouchPoint(GetScaleX(x), GetScaleY(y))); };

            AddPoint(x,y, choosePointFunc, addPointAction);
        }

        private void InsertEnd(float x, float y)
        {
            Func<TouchPoint> choosePointFunc = () => ScalePoints.LastOrDefault();
            Action addPointAction = () => { ScalePoints.Add(new TouchPoint(GetScaleX(x), GetScaleY(y))); };

            AddPoint(x, y, choosePointFunc, addPointAction);
        }

        private void AddPoint(float x, float y, Func<TouchPoint> choosePointFunc, Action addPointAction)
        {
            TouchPoint chosenPoint = choosePointFunc.Invoke();

            if (chosenPoint != null)
            {
                // A move within 20 of the chosen end point adds nothing, which keeps points spaced
                // out; beyond 60 an AutoFillLine also bridges the gap.
                if (!IsPointNearby(chosenPoint.GetRealX(RegionRect), chosenPoint.GetRealY(RegionRect), x, y))
                {
                    if(IsPointFarAway(chosenPoint.GetRealX(RegionRect), chosenPoint.GetRealY(RegionRect), x, y))
                        AutoFillLines.Add(new AutoFillLine(chosenPoint, new TouchPoint(GetScaleX(x), GetScaleY(y)), RegionRect));

                    addPointAction.Invoke();
                }
            }
            else
            {
                // The first point always goes to the tail, since head and tail are then the same.
                ScalePoints.Add(new TouchPoint(GetScaleX(x), GetScaleY(y)));
            }
        }

        protected override TouchPoint GetScaledEndPoint(float x, float y)
        {
            // The end point of this shape is the start guider's point, so the outline closes on
            // its start.
            return StartCrossGuider.ScaleTouchPoint;
        }

        public override bool IsValidShape()
        {
            return ScalePoints.Any();
        }

        private void AutoEnd()
        {
            // Snaps the end guider onto the start guider before ending; IsAutoEnd then blocks
            // Move.
            EndCrossGuider.Move(StartCrossGuider.RealTouchX, StartCrossGuider.RealTouchY);
            End();

            IsAutoEnd = true;
            State = DrawingShapeState.End;
        }

        private bool IsStartEndCrossGuiderNeerby()
        {
            if (IsPointNearby(StartCrossGuider.RealTouchX, StartCrossGuider.RealTouchY, EndCrossGuider.RealTouchX, EndCrossGuider.RealTouchY) && ScalePoints.Count >= 3)
                return true;

            return false;
        }

        private bool IsPointNearby(float startPointX, float startPointY, float endPointX, float endPointY)
        {
            if (SqrtValue(startPointX - endPointX, startPointY - endPointY) <= _pointNearbyDistance)
                return true;
            
            return false;
        }

        private bool IsPointFarAway(float startPointX, float startPointY, float endPointX, float endPointY)
        {
            if (SqrtValue(startPointX - endPointX, startPointY - endPointY) > PointFarAwayDistance)
                return true;
            
            return false;
        }
    }
}
