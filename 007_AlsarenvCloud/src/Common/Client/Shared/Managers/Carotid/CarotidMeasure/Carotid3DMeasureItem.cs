/*
 * Base for drawing tools: holds drawing state, the feature being built and an item type, with
 * no-op Execute hooks that subclasses override.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public abstract class Carotid3DMeasureItem
  {
    public MeasureDrawingStatus DrawingStatus { get; protected set; }

    public ICarotidFeature Feature { get; set; }

    public ItemType ItemType { get; set; } = ItemType.Selected;

    public virtual bool Execute(MouseActionArgs args)
    {
      return false;
    }

    public virtual void Execute()
    {
    }
  }
}
