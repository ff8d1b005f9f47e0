/*
 * Annotation whose 30 by 20 box is centred on the anchor point: anchor (100,100) gives X 85 and Y
 * 90, so Right is 115 and Bottom is 110.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class AnnotationInputFeature: CarotidAnnotationFeature
    {
        /// <inheritdoc />
        public AnnotationInputFeature(MeasureCarotidPoint currentPoint) : base(currentPoint)
        {
            var x = currentPoint.X - ControlWidth * 0.5;
            var y = currentPoint.Y - ControlHeight * 0.5;
            AnnotationRect = new DRect(x, y, ControlWidth, ControlHeight);
        }
    }
}
