/*
 * An auto-range measure item whose only setting is IMTType.Both, passed to its base constructor.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
    public class AntAndPostMeasureItem : AutoRangeMeasureItem
    {
        public AntAndPostMeasureItem() : base(IMTType.Both)
        {

        }
    }
}
