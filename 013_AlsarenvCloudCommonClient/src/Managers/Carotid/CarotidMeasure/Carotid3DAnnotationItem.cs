/*
 * Abstract base for annotation items; it adds nothing to Carotid3DMeasureItem.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public abstract class Carotid3DAnnotationItem : Carotid3DMeasureItem
    {
        protected Carotid3DAnnotationItem()
        {
        }
    }
}
