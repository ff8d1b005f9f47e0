/*
 * Positions a text annotation box inside or near a measurement region through a private
 * CrossGuider. A box created for input waits for its first touch, which places the guider there
 * and switches the state to Start. Later touches record the offset, and Move drags the box by it.
 * Once Finished, the text can no longer change, and GetAnnotationPoint reports the guider's
 * current screen position.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public sealed class TextRectangle : ITextShape
    {
        #region Field

        private string _text;
        /// <summary>
        /// Margin, in screen units, by which the box may be dragged beyond the region's edges.
        /// </summary>
        private const int Distance = 100;
        private readonly CrossGuider _crossGuider;
        private TouchPoint _relativeTouchPoint;
        private TouchPoint _relativeStartTouchPoint;

        #endregion

        #region ExplicitConstructors

        public TextRectangle(RegionRect regionRect, bool isInputText)
        {
            // true starts in InputText, where the first touch places the box; false starts in
            // Start.
            State = isInputText ? TextShapeState.InputText : TextShapeState.Start;
            Width = 60;
            Height = 48;
            RegionRect = regionRect;

            _crossGuider = new CrossGuider(RegionRect);
        }
       
        #endregion

        #region Properties

        public string Text
        {
            get { return _text; }
            set
            {
                // Ignores unchanged text and any change made after Finished.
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
        #endregion

        #region `Internal` methods
        public void Move(float x, float y)
        {
            // Shifts by the finger's displacement since touch down, so AssignRelativeTouchPoint
            // must run first.
            x = _relativeStartTouchPoint.X - (_relativeTouchPoint.X - x);
            y = _relativeStartTouchPoint.Y - (_relativeTouchPoint.Y - y);

            if (!IsValidEndPoint(x, y))
                return;

            _crossGuider.Move(x, y);
        }

        #endregion

        #region Helper methods

        private bool IsValidEndPoint(float x, float y)
        {
            // With Left 100 and Width 400, any x from 0 to 600 is accepted.
            return x >= RegionRect.Left - Distance && x <= RegionRect.Left + RegionRect.Width + Distance && y >= RegionRect.Top - Distance && y <= RegionRect.Top + RegionRect.Height + Distance;
        }

        public void Finished()
        {
            State = TextShapeState.Finished;
        }

        public bool CanFinish()
        {
            // A box still waiting in InputText cannot finish.
            return State == TextShapeState.Start;
        }

        public void AssignRelativeTouchPoint(float x, float y)
        {
            if (State == TextShapeState.InputText)
            {
                // The first touch jumps the guider to the finger, so the recorded start below
                // equals the touch itself.
                State = TextShapeState.Start;
                _crossGuider.Move(x, y);
            }

            _relativeTouchPoint = new TouchPoint(x,y);
            _relativeStartTouchPoint = new TouchPoint(_crossGuider.RealTouchX,_crossGuider.RealTouchY);
        }

        public TouchPoint GetAnnotationPoint()
        {
            return new TouchPoint(_crossGuider.RealTouchX, _crossGuider.RealTouchY);
        }

        #endregion
    }
}
