/*
 * Display node for an area measurement, labelled with the fixed brief name "Area".
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode
{
    public class CarotidAreaNode : CarotidBaseNode
    {
        /// <inheritdoc />
        public CarotidAreaNode(CarotidMeasureFeature measureFeature) : base("Area", measureFeature)
        {
        }
    }
}
