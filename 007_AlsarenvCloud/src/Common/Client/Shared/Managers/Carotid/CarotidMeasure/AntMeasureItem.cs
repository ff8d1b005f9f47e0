/*
 * An auto-range measure item whose only setting is IMTType.Ant, passed to its base constructor.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
    public class AntMeasureItem : AutoRangeMeasureItem
    {
        public AntMeasureItem() : base(IMTType.Ant)
        {
        }
    }
}
