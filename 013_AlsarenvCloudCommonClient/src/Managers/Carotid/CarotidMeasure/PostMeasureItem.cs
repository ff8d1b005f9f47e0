/*
 * Auto range measure tool fixed to the Post IMT type; all of its behaviour comes from the base
 * class.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class PostMeasureItem : AutoRangeMeasureItem
    {
        public PostMeasureItem():base(IMTType.Post) { }
    }
}
