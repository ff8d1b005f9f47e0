/*
 * Annotation tool that creates a text input feature at the point of a mouse press.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class InputAnnotationItem : Carotid3DAnnotationItem
    {
        public override bool Execute(MouseActionArgs args)
        {
            if (args == null)
                return false;

            // This reset runs only when the item is already waiting, and it only drops the
            // feature. Once a press finishes the item, nothing in this method returns it to
            // waiting, so later events return false.
            if (DrawingStatus == MeasureDrawingStatus.Waiting && args.MouseActionEnum == MouseActionEnum.MouseDown)
            {
                Feature = null;
                DrawingStatus = MeasureDrawingStatus.Waiting;
            }

            if (DrawingStatus == MeasureDrawingStatus.Waiting && args.MouseActionEnum == MouseActionEnum.MouseDown)
            {
                Feature = new AnnotationInputFeature(args.MeasureCarotidPoint);
                DrawingStatus = MeasureDrawingStatus.Finished;
                return true;
            }

            return false;
        }
    }
}
