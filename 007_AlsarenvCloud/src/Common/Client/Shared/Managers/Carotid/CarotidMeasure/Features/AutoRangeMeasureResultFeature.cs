/*
 * Result outline of an automated range search with an optional label; passing null on a fresh
 * feature raises no AnnotationChanged.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class AutoRangeMeasureResultFeature : AutoMeasureResultFeature
    {
        public AutoRangeMeasureResultFeature(IEnumerable<MeasureCarotidPoint> points, string annotation = null) : base(points)
        {
            Annotation = annotation;
        }
    }
}
