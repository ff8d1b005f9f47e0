/*
 * Automated IMT search over the range between two points, described as the search type's string
 * form followed by ".CCA IMT".
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    public class AutoRangeFeature : AutoMeasureFeature
    {
        public MeasureCarotidPoint EndPoint
        {
            get => InnerPoints[1];
            set => InnerPoints[1] = value;
        }

        public MeasureCarotidPoint StartPoint
        {
            get => InnerPoints[0];
            set => InnerPoints[0] = value;
        }

        public IMTType SearchHeightType { get; }

        public AutoRangeFeature(MeasureCarotidPoint startPoint, MeasureCarotidPoint endPoint, IMTType searchHeightType) : base(searchHeightType+".CCA IMT")
        {
            // Start must be added before end, because StartPoint and EndPoint read indexes 0 and
            // 1.
            InnerPoints.Add(startPoint);
            InnerPoints.Add(endPoint);
            SearchHeightType = searchHeightType;
        }
    }
}
