/*
 * Display node for an automated measurement, labelled with that feature's Description string.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode
{
    public class CarotidIMTNode : CarotidBaseNode
    {
        /// <inheritdoc />
        public CarotidIMTNode(AutoMeasureFeature measureFeature) : base(measureFeature.Description, measureFeature)
        {
        }
    }
}
