/*
 * Records a hand-traced outline as a list of scaled touch points and reports the area it encloses.
 * Each point keeps its coordinates together with the draw manager's scale at capture time, and the
 * extension methods map it back into the region rectangle. As either end guider is dragged, Move
 * grows the trace at its front or back through AddPoint, which skips points too close to their
 * neighbour and records an AutoFillLine across large jumps. When the two ends meet again after at
 * least three points, the shape closes itself and ignores further moves. The area is recomputed
 * each time DisplayValue is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Vid2.Visuals;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public class TouchPoint
    {
        /// <summary>
        /// Captured once in the constructor, so a later change to the draw manager's scale does not
        /// change how an existing point maps back.
        /// </summary>
        public float Scale { get; }
        public float X { get; set; }
        public float Y { get; set; }
        public TouchPoint(float x, float y)
        {
            var drawManager = AppManager.Instance.GetManager<IDrawManager>();
            this.X = x;
            this.Y = y;
            this.Scale = drawManager.Scale;
        }
    }

    public static class TouchPointExtention
    {
        /// <summary>
        /// Undoes the stored scale and maps into the rectangle, e.g. X=50, Scale=100, Width=400,
        /// Left=10 gives 50*400/100+10 = 210.
        /// </summary>
        public static float GetRealX(this TouchPoint scalePoint, RegionRect rect)
        {
            return scalePoint.X * rect.Width / scalePoint.Scale + rect.Left;
        }

        public static float GetRealY(this TouchPoint scalePoint, RegionRect rect)
        {
            return scalePoint.Y * rect.Height / scalePoint.Scale + rect.Top;
        }
    }

    public class TraceArea : DrawingShape
    {
        /// <summary>
        /// Distances are compared in region coordinates; a new point within 20 of its neighbour is
        /// dropped, and start and end guiders this close count as touching.
        /// </summary>
        private readonly int _pointNearbyDistance = 20;
        public const int PointRadius = 5;
        /// <summary>
        /// A gap wider than this between consecutive points gets an AutoFillLine.
        /// </summary>
        private const int PointFarAwayDistance = 60;

        public List<TouchPoint> ScalePoints { get; }

        public List<AutoFillLine> AutoFillLines { get; }

        public bool IsAutoEnd { get; private set; }

        public TraceArea(int index, RegionRect regionRect)
            : base(index, regionRect)
        {
            this.AutoFillLines = new List<AutoFillLine>();
            this.ScalePoints = new List<TouchPoint>();
        }

        private string GetAreaUnit()
        {
            // Only XUnit is consulted; any unit other than cm or mm leaves the suffix empty.
            switch (this.RegionRect.XUnit)
            {
                case AlsarenUnit.cm:
                    return "cm\u00B2";
                case AlsarenUnit.mm:
                    return "mm\u00B2";
            }
            return string.Empty;
        }

        public override string DisplayValue
        {
            get
            {
                var area = this.CalculateArea();
                // The area is padded to width 7 with three decimals, after the item index and the
                // translated label.
                return string.Format("{0}.{1}:{2,7:f3} {3}", this.Index, TranslateHelper.Translate("TraceArea"), area, this.GetAreaUnit());
            }
        }

        /// <summary>
        /// Splits the polygon into triangles fanning out from the first point; each term is twice
        /// the signed area of one triangle. For (0,0),(2,0),(2,2),(0,2) the two triangles each add
        /// 4, so the sum is 8 and the area 4. With fewer than three points the loop never runs and
        /// the result is 0.
        /// </summary>
        private double CalculateArea()
        {
            if (!this.ScalePoints.Any())
                return 0;
            double areaSum = 0;
            var x1 = this.GetPhysicalX(this.ScalePoints[0]);
            var y1 = this.GetPhysicalY(this.ScalePoints[0]);
            for (int i = 1; i < ScalePoints.Count - 1; i++)
            {
                var x2 = this.GetPhysicalX(this.ScalePoints[i]);
                var y2 = this.GetPhysicalY(this.ScalePoints[i]);
                var x3 = this.GetPhysicalX(this.ScalePoints[i + 1]);
                var y3 = this.GetPhysicalY(this.ScalePoints[i + 1]);
                areaSum += x1 * y2 - y1 * x2 + y1 * x3 - x1 * y3 + x2 * y3 - x3 * y2;
            }
            // Taking the absolute value makes clockwise and anticlockwise traces give the same
            // area.
            return Math.Round(Math.Abs(-areaSum / 2), 2);
        }

        //獲取此坐標點對應的實際物理坐標
        private double GetPhysicalX(TouchPoint touchPoint)
        {
            // The result still includes the rectangle's Left offset, which shifts every vertex
            // equally and so leaves the area unchanged.
            return touchPoint.GetRealX(this.RegionRect) * this.RegionRect.XPhysicalPerPoint();
        }

        private double GetPhysicalY(TouchPoint touchPoint)
        {
            return touchPoint.GetRealY(this.RegionRect) * this.RegionRect.YPhysicalPerPoint();
        }

        public override void Move(float x, float y)
        {
            // Applies the drag delta since RelativeTouchPoint to RelativeStartTouchPoint, giving
            // the guider's new position.
            x = this.RelativeStartTouchPoint.X - (this.RelativeTouchPoint.X - x);
            y = this.RelativeStartTouchPoint.Y - (this.RelativeTouchPoint.Y - y);

            // A closed trace is final, so further drags change nothing.
            if (this.IsAutoEnd)
                return;

            if (!this.IsValidEndPoint(x, y))
                return;
            this.State = DrawingShapeState.Moving;
            this.SelectedCrossGuider.Move(x, y);
            if (this.EndCrossGuider != null)
            {
                // Dragging the end guider appends to the trace; dragging the start guider
                // prepends.
                if (ReferenceEquals(this.SelectedCrossGuider, this.EndCrossGuider))
                    this.InsertEnd(x, y);
                if (ReferenceEquals(this.SelectedCrossGuider, this.StartCrossGuider))
                    this.InsertHeader(x, y);
                // Checked after the point is added, so the closing point counts towards the
                // three-point minimum.
                if (this.IsStartEndCrossGuiderNeerby())
                    this.AutoEnd();
                this.OnDisplayValueChanged();
            }
        }

        private void InsertHeader(float x, float y)
        {
            Func<TouchPoint> choosePointFunc = () => this.ScalePoints.FirstOrDefault();
            Action addPointAction = () => { this.ScalePoints.Insert(0, new TouchPoint(this.GetScaleX(x), this.GetScaleY(y))); };
            AddPoint(x, y, choosePointFunc, addPointAction);
        }

        private void InsertEnd(float x, float y)
        {
            Func<TouchPoint> choosePointFunc = () => this.ScalePoints.LastOrDefault();
            Action addPointAction = () => { this.ScalePoints.Add(new TouchPoint(this.GetScaleX(x), this.GetScaleY(y))); };
            AddPoint(x, y, choosePointFunc, addPointAction);
        }

        /// <summary>
        /// choosePointFunc picks the neighbour the new point attaches to, and addPointAction puts
        /// the point on that side.
        /// </summary>
        private void AddPoint(float x, float y, Func<TouchPoint> choosePointFunc, Action addPointAction)
        {
            var shouldAddPoint = choosePointFunc.Invoke();
            if (shouldAddPoint != null)
            {
                var realTouchX = shouldAddPoint.GetRealX(this.RegionRect);
                var realTouchY = shouldAddPoint.GetRealY(this.RegionRect);
                if (!this.IsPointNearby(realTouchX, realTouchY, x, y))
                {
                    // The fill line joins the existing neighbour to the new position and is
                    // recorded before the new point is added.
                    if (this.IsPointFarAway(realTouchX, realTouchY, x, y))
                        this.AutoFillLines.Add(new AutoFillLine(shouldAddPoint, new TouchPoint(this.GetScaleX(x), this.GetScaleY(y)), this.RegionRect));
                    addPointAction.Invoke();
                }
            }
            else
            {
                // With an empty list there is no neighbour to compare against, so the first point
                // is always kept.
                this.ScalePoints.Add(new TouchPoint(this.GetScaleX(x), this.GetScaleY(y)));
            }
        }

        /// <summary>
        /// The end of a trace is always the start guider's point, so the outline is treated as
        /// closed.
        /// </summary>
        protected override TouchPoint GetScaledEndPoint(float x, float y)
        {
            return this.StartCrossGuider.ScaleTouchPoint;
        }

        public override bool IsValidShape()
        {
            return this.ScalePoints.Any();
        }

        private void AutoEnd()
        {
            // Snaps the end guider onto the start before ending the shape, then sets IsAutoEnd so
            // Move ignores later drags.
            this.EndCrossGuider.Move(this.StartCrossGuider.RealTouchX, this.StartCrossGuider.RealTouchY);
            this.End();
            this.IsAutoEnd = true;
            this.State = DrawingShapeState.End;
        }

        private bool IsStartEndCrossGuiderNeerby()
        {
            // Both guiders start close together, so without the three-point minimum the trace
            // would close as soon as it began.
            if (this.IsPointNearby(this.StartCrossGuider.RealTouchX, this.StartCrossGuider.RealTouchY,
                this.EndCrossGuider.RealTouchX, this.EndCrossGuider.RealTouchY) && this.ScalePoints.Count >= 3)
                return true;
            return false;
        }

        private bool IsPointNearby(float startPointX, float startPointY, float endPointX, float endPointY)
        {
            if (this.SqrtValue(startPointX - endPointX, startPointY - endPointY) <= this._pointNearbyDistance)
                return true;
            return false;
        }

        private bool IsPointFarAway(float startPointX, float startPointY, float endPointX, float endPointY)
        {
            if (this.SqrtValue(startPointX - endPointX, startPointY - endPointY) > PointFarAwayDistance)
                return true;
            return false;
        }
    }
}
