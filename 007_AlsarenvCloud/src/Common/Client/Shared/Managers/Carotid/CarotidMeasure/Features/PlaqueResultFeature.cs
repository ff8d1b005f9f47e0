/*
 * Plaque result outline that takes its annotation text at construction and stores it through the
 * base Annotation property.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class PlaqueResultFeature : AutoMeasureResultFeature
    {
        public PlaqueResultFeature(IEnumerable<MeasureCarotidPoint> points, string annotation) : base(points)
        {
            Annotation = annotation;
        }
    }
}
