/*
 * Click-type measure tool. Its Execute takes no mouse input and sets its feature to a new plaque
 * detection feature on each call.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class PlaqueDetectionMeasureItem : Carotid3DMeasureItem
    {
        public PlaqueDetectionMeasureItem()
        {
            ItemType = ItemType.Click;
        }

        public override void Execute()
        {
            Feature = new PlaqueDetectionFeature();
        }
    }
}
