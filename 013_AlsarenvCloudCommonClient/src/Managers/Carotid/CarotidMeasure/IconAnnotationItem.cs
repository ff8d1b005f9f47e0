/*
 * Annotation tool that places the icon data it was built with as a new icon feature at the point
 * of each mouse release.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class IconAnnotationItem : Carotid3DAnnotationItem
    {        
        private readonly object _iconAnnotationData;

        public IconAnnotationItem(object iconAnnotationData)
        {
            _iconAnnotationData = iconAnnotationData;
        }

        public override bool Execute(MouseActionArgs args)
        {
            if (args == null)
                return false;

            // A release after a finished icon resets the item and falls through to the next block,
            // so that same release stamps a fresh icon. As a result every mouse up creates a new
            // feature and returns true.
            if(DrawingStatus == MeasureDrawingStatus.Finished && args.MouseActionEnum == MouseActionEnum.MouseUp)
            {
                Feature = null;
                DrawingStatus = MeasureDrawingStatus.Waiting;
            }


            // Holds the icon data given at construction and stamps it at the click point; once
            // finished, events other than mouse up return false.
            if (DrawingStatus == MeasureDrawingStatus.Waiting && args.MouseActionEnum == MouseActionEnum.MouseUp)
            {
                Feature = new AnnotationIconFeature(_iconAnnotationData, args.MeasureCarotidPoint);
                DrawingStatus = MeasureDrawingStatus.Finished;
                return true;
            }

            return false;
        }
    }
}
