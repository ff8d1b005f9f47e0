/*
 * Places a text annotation at the point of each mouse-up. Execute works as a small state machine.
 * When a finished item sees a mouse-up, it clears its feature and drops to waiting. In the same
 * call it then creates a new text feature at that point, finishes again and returns true. Any
 * other event while waiting or finished, or null args, leaves the state unchanged and returns
 * false.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class TextAnnotationItem : Carotid3DAnnotationItem
    {
        private readonly object _textAnnotationData;
        public TextAnnotationItem(object textAnnotationData)
        {
            _textAnnotationData = textAnnotationData;
        }

        public override bool Execute(MouseActionArgs args)
        {
            if (args != null)
            {
                if (DrawingStatus == MeasureDrawingStatus.Finished)
                {
                    if (args.MouseActionEnum == MouseActionEnum.MouseUp)
                    {
                        Feature = null;
                        DrawingStatus = MeasureDrawingStatus.Waiting;
                    }
                }

                if (DrawingStatus == MeasureDrawingStatus.Waiting)
                {
                    if (args.MouseActionEnum == MouseActionEnum.MouseUp)
                    {
                        // Every feature created here gets the same payload object that was passed
                        // to the constructor.
                        Feature = new AnnotationTextFeature(_textAnnotationData, args.MeasureCarotidPoint);
                        DrawingStatus = MeasureDrawingStatus.Finished;
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
