/*
 * Base for carotid 3D measure items. It holds the current feature and a drawing status that only
 * subclasses may change. Both Execute overloads do nothing by default, and the mouse overload
 * returns false.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public abstract class Carotid3DMeasureItem
    {
        public ItemType ItemType { get; set; } = ItemType.Selected;

        public MeasureDrawingStatus DrawingStatus { get; protected set; }
        public ICarotidFeature Feature { get; set; }


        public virtual bool Execute(MouseActionArgs args)
        {
            return false;
        }

        public virtual void Execute()
        {
            
        }
    }
}
