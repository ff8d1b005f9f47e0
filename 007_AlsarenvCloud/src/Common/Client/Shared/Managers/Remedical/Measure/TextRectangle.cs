/*
 * A text annotation anchored by one cross guider that can be dragged somewhat beyond its region.
 * In input mode it starts in Create, and the first AssignRelativeTouchPoint places the anchor at
 * the touch and switches to Start; otherwise it starts directly in Start. Moves are relative to
 * where the touch began, and Finished freezes Text.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public sealed class TextRectangle : ITextShape
    {
        /// <summary>
        /// Margin in screen units by which the anchor may leave the region on every side.
        /// </summary>
        private const int Distance = 100;
        private readonly CrossGuider _crossGuider;
        private TouchPoint _relativeStartTouchPoint;

        private TouchPoint _relativeTouchPoint;
        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                // Assignments after Finished are silently ignored.
                if (_text == value || State == TextShapeState.Finished)
                {
                    return;
                }

                _text = value;
            }
        }

        public int Width { get; }

        public int Height { get; }

        public RegionRect RegionRect { get; }

        public TextShapeState State { get; private set; }

        public bool IsFinished => State == TextShapeState.Finished;

        public TextRectangle(RegionRect regionRect, bool isInputText)
        {
            State = isInputText ? TextShapeState.Create : TextShapeState.Start;
            Width = 60;
            Height = 48;
            RegionRect = regionRect;
            _crossGuider = new CrossGuider(RegionRect);
        }

        public void Move(float x, float y)
        {
            // Same relative drag as the measurement shapes, the anchor position at touch start
            // plus the finger's travel; Move runs in any state, including Finished.
            x = _relativeStartTouchPoint.X - (_relativeTouchPoint.X - x);
            y = _relativeStartTouchPoint.Y - (_relativeTouchPoint.Y - y);
            if (!IsValidEndPoint(x, y))
            {
                return;
            }

            _crossGuider.Move(x, y);
        }

        private bool IsValidEndPoint(float x, float y)
        {
            if (((x >= (RegionRect.Left - Distance)) && x <= (RegionRect.Left + RegionRect.Width + Distance)) &&
                ((y >= (RegionRect.Top - Distance)) && y <= (RegionRect.Top + RegionRect.Height + Distance)))
            {
                return true;
            }

            return false;
        }

        public void Finished()
        {
            State = TextShapeState.Finished;
        }

        public bool CanFinish()
        {
            return State == TextShapeState.Start;
        }

        public void AssignRelativeTouchPoint(float x, float y)
        {
            if (State == TextShapeState.Create)
            {
                State = TextShapeState.Start;
                // The anchor jumps to the first touch before the drag origin is captured below.
                _crossGuider.Move(x, y);
            }

            _relativeTouchPoint = new TouchPoint(x, y);
            _relativeStartTouchPoint = new TouchPoint(
                _crossGuider.RealTouchX,
                _crossGuider.RealTouchY);
        }

        public TouchPoint GetAnnotationPoint()
        {
            // Returns a new point, so changing it does not move the anchor.
            return new TouchPoint(_crossGuider.RealTouchX, _crossGuider.RealTouchY);
        }
    }
}
