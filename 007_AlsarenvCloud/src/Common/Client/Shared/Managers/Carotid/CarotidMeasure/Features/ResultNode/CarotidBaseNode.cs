/*
 * Display node that pairs a short label with the measurement feature it shows; the feature is
 * fixed at construction, while subclasses may change the label.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode
{
    /// <summary>
    /// 用于显示的节点
    /// </summary>
    public abstract class CarotidBaseNode
    {
        public CarotidMeasureFeature MeasureFeature { get;}

        /// <summary>
        /// 该节点的简称
        /// </summary>
        public string BriefName { get; protected set; }

        protected CarotidBaseNode(string briefName, CarotidMeasureFeature measureFeature)
        {
            BriefName = briefName;
            MeasureFeature = measureFeature;
        }
    }
}
