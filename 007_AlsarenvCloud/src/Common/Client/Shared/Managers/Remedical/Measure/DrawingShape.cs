/*
 * Base for measurement shapes built from two cross guiders: the constructor places and selects a
 * start guider, StartEndCircleGuider later adds the end guider, and Move drags whichever guider is
 * selected. Drags are relative, so AssignRelativeTouchPoint must run when a touch begins so that
 * Move can add the finger's travel to the guider's position at that moment. State is set to Moving
 * by Move, End by End and Finished by Finished, and DisplayValue is announced through
 * PropertyChanged only once an end guider exists.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public abstract class DrawingShape : ViewModel, IDrawingShape
    {
        public const int EndStartCrossOffset = 10;

        /// <summary>
        /// Finger position recorded by AssignRelativeTouchPoint when a drag begins; it is null
        /// until then, so Move must not run first.
        /// </summary>
        protected TouchPoint RelativeTouchPoint;

        /// <summary>
        /// The selected guider's screen position, captured at the same moment as
        /// RelativeTouchPoint.
        /// </summary>
        protected TouchPoint RelativeStartTouchPoint;
        public abstract string DisplayValue { get; }

        public event EventHandler DisplayValueChanged;

        public event EventHandler EndCrossGuiderChanged;

        protected abstract TouchPoint GetScaledEndPoint(float x, float y);

        public abstract bool IsValidShape();

        protected DrawingShape(int index, RegionRect regionRect)
        {
            IDrawManager drawManager = AppManager.Instance.GetManager<IDrawManager>();
            Index = index;
            RegionRect = regionRect;
            // Scale is copied once here; this class's GetScaleX/GetScaleY use the copy, while
            // CrossGuider.Move reads the draw manager's scale at call time.
            Scale = drawManager.Scale;
            StartCrossGuider = new CrossGuider(RegionRect);
            SelectedCrossGuider = StartCrossGuider;
            State = DrawingShapeState.Start;
        }

        public float Scale { get; }

        public int Index { get; set; }

        public RegionRect RegionRect { get; }

        public CrossGuider StartCrossGuider { get; set; }

        public CrossGuider EndCrossGuider { get; set; }

        public CrossGuider SelectedCrossGuider { get; private set; }

        public DrawingShapeState State { get; protected set; }

        public bool IsFinished => State == DrawingShapeState.Finished;

        public virtual void Move(float x, float y)
        {
            State = DrawingShapeState.Moving;
            // Adds the finger's travel to the captured guider position: a guider at 150, a touch
            // that began at 160 and a finger now at 170 give 150 - (160 - 170) = 160.
            x = RelativeStartTouchPoint.X - (RelativeTouchPoint.X - x);
            y = RelativeStartTouchPoint.Y - (RelativeTouchPoint.Y - y);
            // State is already Moving even when an out-of-region point is rejected here, and the
            // guider stays where it was.
            if (!IsValidEndPoint(x, y))
            {
                return;
            }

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

        public void ActiveEndCrossGuider()
        {
            if (State != DrawingShapeState.Finished)
            {
                // Expects the end guider to exist, since it is dereferenced without a null check.
                EndCrossGuider.IsActive = true;
                StartCrossGuider.IsActive = false;
                SelectedCrossGuider = EndCrossGuider;
            }
        }

        public virtual void StartEndCircleGuider(float x, float y)
        {
            TouchPoint endTouchPoint;
            // A touch outside the region places the end guider at the region's center instead.
            if (!IsValidEndPoint(x, y))
            {
                endTouchPoint = GetScaledEndPoint(
                    RegionRect.Left + (RegionRect.Width / 2),
                    RegionRect.Top + (RegionRect.Height / 2));
            }
            else
            {
                endTouchPoint = GetScaledEndPoint(x, y);
            }

            float scaleX = endTouchPoint.X;
            float scaleY = endTouchPoint.Y;
            EndCrossGuider = new CrossGuider(RegionRect, scaleX, scaleY);
            // Listeners run before SelectedCrossGuider switches to the new guider, so during the
            // event the previous guider is still selected.
            EndCrossGuiderChanged?.Invoke(this, EventArgs.Empty);
            SelectedCrossGuider = EndCrossGuider;
            OnDisplayValueChanged();
        }

        public virtual void End()
        {
            // With only the start guider placed, deactivating it makes CanEndCrossGuiderStart
            // return true for the next touch.
            if (SelectedCrossGuider == StartCrossGuider && EndCrossGuider == null)
            {
                SelectedCrossGuider.IsActive = false;
            }

            State = DrawingShapeState.End;
        }

        public void AssignRelativeTouchPoint(float x, float y)
        {
            RelativeTouchPoint = new TouchPoint(x, y);
            RelativeStartTouchPoint = new TouchPoint(
                SelectedCrossGuider.RealTouchX,
                SelectedCrossGuider.RealTouchY);
        }

        public void Finished()
        {
            StartCrossGuider.IsActive = false;
            // Without an end guider the start guider is still deactivated, but State is left as it
            // was instead of becoming Finished.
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

        protected bool IsValidEndPoint(float x, float y)
        {
            // Both edges are inclusive, so a point exactly on the right or bottom border is
            // accepted.
            if ((x >= RegionRect.Left && x <= RegionRect.Left + RegionRect.Width) &&
                (y >= RegionRect.Top && y <= RegionRect.Top + RegionRect.Height))
            {
                return true;
            }

            return false;
        }

        protected float GetScaleX(float x)
        {
            return (x - RegionRect.Left) / (RegionRect.Width / Scale);
        }

        protected float GetScaleY(float y)
        {
            return (y - RegionRect.Top) /
                   (RegionRect.Height / Scale);
        }

        protected double SqrtValue(double value1, double value2)
        {
            // Returns the hypotenuse rounded to two decimals, e.g. 3 and 4 give 5.00.
            return System.Math.Round(System.Math.Sqrt(
                System.Math.Pow(System.Math.Abs(value1), 2) +
                System.Math.Pow(System.Math.Abs(value2), 2)), 2);
        }

        public bool CanFinish()
        {
            return State == DrawingShapeState.End;
        }

        protected void OnDisplayValueChanged()
        {
            // DisplayValue is not announced until an end guider exists.
            if (EndCrossGuider != null)
            {
                OnPropertyChanged(() => DisplayValue);
            }
        }
    }
}
