/*
 * Annotation carrying an icon payload, whose 30 by 20 box starts at the anchor's X and sits 30
 * above it: anchor (100,100) gives rect (100,70,30,20), with bottom 90.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class AnnotationIconFeature : CarotidAnnotationFeature
    {
        public object AnnotationIconData { get; }

        /// <inheritdoc />
        public AnnotationIconFeature(object annotationIconData, MeasureCarotidPoint currentPoint) : base(currentPoint)
        {
            AnnotationIconData = annotationIconData;
            var x = currentPoint.X;
            var y = currentPoint.Y - 30;
            AnnotationRect = new DRect(x, y, ControlWidth, ControlHeight);
        }
    }
}
