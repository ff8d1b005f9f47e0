/*
 * Result outline that holds a copy of the given points. The replacing collection is not subscribed
 * by the base, so its edits never trigger CalculateResultValue.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class AutoMeasureResultFeature : CarotidMeasureFeature
    {
        public AutoMeasureResultFeature(IEnumerable<MeasureCarotidPoint> points)
        {
            InnerPoints = new System.Collections.ObjectModel.ObservableCollection<MeasureCarotidPoint>(points);
        }
    }
}
