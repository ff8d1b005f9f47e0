/*
 * Base for a two-point measurement shape, with a start cross guider created at construction and an
 * end guider added later; one of the two is selected to follow drags. Callers drive a sequence:
 * AssignRelativeTouchPoint at touch down, Move while dragging, StartEndCircleGuider to place the
 * end point, End on release, and Finished once CanFinish holds. State moves through Start, Moving,
 * End and Finished, and DisplayValue notifications are raised only after an end guider exists.
 * Subclasses supply the value text, the end point scaling and the validity test.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public abstract class DrawingShape : ViewModel, IDrawingShape
    {
        #region Field

        /// <summary>
        /// These hold the finger position and the selected guider's screen position recorded by
        /// AssignRelativeTouchPoint. Move reads both, so that call must come first.
        /// </summary>
        protected TouchPoint RelativeTouchPoint;
        protected TouchPoint RelativeStartTouchPoint;

        #endregion

        #region Const

        public const int EndStartCrossOffset = 10;

        #endregion

        #region Event

        public event EventHandler DisplayValueChanged;

        public event EventHandler EndCrossGuiderChanged;
       
        #endregion

        #region ExplicitConstructors

        /// <summary>
        /// Captures the draw manager's current scale once; the start guider begins centred and
        /// selected.
        /// </summary>
        protected DrawingShape(int index, RegionRect regionRect)
        {
            var manager = AppManager.Instance.GetManager<IDrawManager>();
            Index = index;
            RegionRect = regionRect;
            Scale = manager.Scale;
            StartCrossGuider = new CrossGuider(RegionRect);
            SelectedCrossGuider = StartCrossGuider;
            State = DrawingShapeState.Start;
        }

        #endregion

        #region Properties

        public abstract string DisplayValue { get; }

        public float Scale { get; }
        public int Index { get; set; }
        public RegionRect RegionRect { get; }
        public CrossGuider StartCrossGuider { get; set; }
        public CrossGuider EndCrossGuider { get; set; }
        public CrossGuider SelectedCrossGuider { get; private set; }
        public DrawingShapeState State { get; protected set; }
        public bool IsFinished => State == DrawingShapeState.Finished;
        #endregion

        #region Abstract methods

        protected abstract TouchPoint GetScaledEndPoint(float x, float y);
        public abstract bool IsValidShape();

        #endregion

        #region `Internal` methods

        public virtual void Move(float x, float y)
        {
            State = DrawingShapeState.Moving;
            // Moves the guider by the finger's displacement instead of jumping to the finger: with
            // the guider at 150, touch down at 200 and the finger now at 230, x becomes
            // 150-(200-230) = 180.
            x = RelativeStartTouchPoint.X - (RelativeTouchPoint.X-x);
            y = RelativeStartTouchPoint.Y - (RelativeTouchPoint.Y-y);

            // Points outside the region are ignored, though State has already become Moving.
            if (!IsValidEndPoint(x, y))
                return;

            SelectedCrossGuider.Move(x, y);
            OnDisplayValueChanged();
        }

        public void ActiveStartCrossGuider()
        {
            if (State != DrawingShapeState.Finished)
            {
                StartCrossGuider.IsActive = true;
                if (EndCrossGuider != null)
                {
                    EndCrossGuider.IsActive = false;
                }
                SelectedCrossGuider = StartCrossGuider;
            }
        }

        /// <summary>
        /// Requires EndCrossGuider to exist, because it is used here without a null check.
        /// </summary>
        public void ActiveEndCrossGuider()
        {
            if (State != DrawingShapeState.Finished)
            {
                EndCrossGuider.IsActive = true;
                StartCrossGuider.IsActive = false;
                SelectedCrossGuider = EndCrossGuider;
            }
        }

        public virtual void StartEndCircleGuider(float x, float y)
        {
            TouchPoint touchPoint;
            // An end point outside the region falls back to the region's centre.
            if (!IsValidEndPoint(x, y))
            {
                touchPoint = GetScaledEndPoint(RegionRect.Left + RegionRect.Width / 2, RegionRect.Top + RegionRect.Height / 2);
            }
            else
            {
                touchPoint = GetScaledEndPoint(x, y);
            }

            var scaleX = touchPoint.X;
            var scaleY = touchPoint.Y;

            EndCrossGuider = new CrossGuider(RegionRect, scaleX, scaleY);
            // Subscribers hear of the new guider before it becomes the selected one.
            EndCrossGuiderChanged?.Invoke(this, EventArgs.Empty);
            SelectedCrossGuider = EndCrossGuider;
            OnDisplayValueChanged();
        }

        public virtual void End()
        {
            // With only the start guider placed, releasing deactivates it, and that is what lets
            // CanEndCrossGuiderStart return true.
            if (SelectedCrossGuider == StartCrossGuider && EndCrossGuider == null)
            {
                SelectedCrossGuider.IsActive = false;
            }

            State = DrawingShapeState.End;
        }

        public void AssignRelativeTouchPoint(float x, float y)
        {
            RelativeTouchPoint = new TouchPoint(x, y);
            RelativeStartTouchPoint =new TouchPoint(SelectedCrossGuider.RealTouchX,SelectedCrossGuider.RealTouchY); 
        } 

        public void Finished()
        {
            StartCrossGuider.IsActive = false;

            // Without an end guider the shape keeps its current state, so IsFinished remains
            // false.
            if (EndCrossGuider != null)
            {
                EndCrossGuider.IsActive = false;
                State = DrawingShapeState.Finished;
            }
        }

        public bool CanEndCrossGuiderStart()
        {
            return !StartCrossGuider.IsActive && EndCrossGuider == null;
        }

        public bool IsStartCorssGuiderSelected()
        {
            return SelectedCrossGuider == StartCrossGuider;
        }

        #endregion

        #region Helper methods

        protected bool IsValidEndPoint(float x, float y)
        {
            // Bounds are inclusive, so a point exactly on an edge counts as inside.
            return x >= RegionRect.Left && x <= RegionRect.Left + RegionRect.Width && y >= RegionRect.Top && y <= RegionRect.Top + RegionRect.Height;
        }

        protected float GetScaleX(float x)
        {
            // Uses the scale captured in the constructor, not the draw manager's current one.
            return (x - RegionRect.Left) / (RegionRect.Width / Scale);
        }

        protected float GetScaleY(float y)
        {
            return (y - RegionRect.Top) / (RegionRect.Height / Scale);
        }

        protected double SqrtValue(double value1, double value2)
        {
            // Returns the length of the hypotenuse rounded to two decimals: 3 and 4 give 5, and 1
            // and 1 give 1.41.
            return Math.Round(Math.Sqrt(Math.Pow(Math.Abs(value1), 2) + Math.Pow(Math.Abs(value2), 2)), 2);
        }

        public bool CanFinish()
        {
            return State == DrawingShapeState.End;
        }

        protected void OnDisplayValueChanged()
        {
            //HACK: 这个判断是为了避免更改 start 导致多次触发 END 点的显示
            if (EndCrossGuider != null)
            {
                OnPropertyChanged(() => DisplayValue);
            }
        }

        #endregion
    }
}
