/*
 * Display node for a straight-line measurement, labelled with the fixed brief name "Distance".
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode
{
    public class CarotidStraightNode : CarotidBaseNode
    {
        /// <inheritdoc />
        public CarotidStraightNode(CarotidMeasureFeature measureFeature) : base("Distance", measureFeature)
        {
        }
    }
}
