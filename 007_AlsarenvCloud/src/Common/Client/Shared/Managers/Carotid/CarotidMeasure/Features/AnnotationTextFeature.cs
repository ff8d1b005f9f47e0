/*
 * Annotation carrying a text payload; its 30 by 20 box starts at the anchor's X and sits 20 above
 * it, so its bottom edge lands on the anchor: (100,100) gives rect (100,80,30,20).
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class AnnotationTextFeature  : CarotidAnnotationFeature
    {
        public  object AnnotationData { get; }
        /// <inheritdoc />
        public AnnotationTextFeature(object annotationData,MeasureCarotidPoint currentPoint) : base(currentPoint)
        {
            AnnotationData = annotationData;
            var x = currentPoint.X;
            var y = currentPoint.Y - 20;
            AnnotationRect = new DRect(x, y, ControlWidth, ControlHeight);
        }
    }
}
