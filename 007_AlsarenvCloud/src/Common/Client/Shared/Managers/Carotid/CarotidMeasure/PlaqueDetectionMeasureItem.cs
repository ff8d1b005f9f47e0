/*
 * A click-type measure item; each Execute replaces Feature with a new PlaqueDetectionFeature and
 * discards the previous one.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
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
