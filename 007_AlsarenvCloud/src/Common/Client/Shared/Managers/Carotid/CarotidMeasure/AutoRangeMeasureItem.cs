/*
 * Turns mouse input into an AutoRangeFeature tagged with the IMT type chosen by the subclass.
 * Execute runs a small state machine: Finished, then Waiting, then Running, then Finished again.
 * The first press creates or reuses the feature and returns true, which tells the caller to store
 * it. Moves drag its end point. A second press fixes the end point, calls OnMeasureFinished and
 * completes the shape. That final press returns false, because the same feature instance, already
 * stored, is updated in place.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public abstract class AutoRangeMeasureItem : Carotid3DMeasureItem
  {
    /// <summary>
    /// IMT type given by the subclass constructor and passed to every AutoRangeFeature this tool
    /// creates.
    /// </summary>
    private readonly IMTType _searchHeightType;

    protected AutoRangeMeasureItem(IMTType imtType)
    {
      _searchHeightType = imtType;
    }

    public override bool Execute(MouseActionArgs args)
    {
      if (args == null)
      {
        return false;
      }

      // The Waiting check below is a separate if, not an else-if. A press while Finished therefore
      // resets and, in the same call, starts a new feature.
      if (DrawingStatus == MeasureDrawingStatus.Finished)
      {
        switch (args.MouseActionEnum)
        {
          case MouseActionEnum.MouseUp:
          case MouseActionEnum.MouseMove:
            break;
          case MouseActionEnum.MouseDown:
            Feature = null;
            DrawingStatus = MeasureDrawingStatus.Waiting;
            break;
        }
      }
      if (DrawingStatus == MeasureDrawingStatus.Waiting)
      {
        switch (args.MouseActionEnum)
        {
          case MouseActionEnum.MouseUp:
          case MouseActionEnum.MouseMove:
            break;
          case MouseActionEnum.MouseDown:
            // An attached Feature is collapsed onto the press point instead of replaced, so the
            // same object is reused.
            if (Feature == null)
            {
              Feature = new AutoRangeFeature(args.MeasureCarotidPoint, args.MeasureCarotidPoint, _searchHeightType);
            }
            else
            {
              ((AutoRangeFeature)Feature).StartPoint = args.MeasureCarotidPoint;
              ((AutoRangeFeature)Feature).EndPoint = args.MeasureCarotidPoint;
            }
            DrawingStatus = MeasureDrawingStatus.Running;
            // True only here; the caller adds the feature to its list at this moment, with start
            // and end equal.
            return true;
        }
      }
      else if (DrawingStatus == MeasureDrawingStatus.Running)
      {
        switch (args.MouseActionEnum)
        {
          case MouseActionEnum.MouseUp:
            
          {
            break;
          }
          case MouseActionEnum.MouseMove:
            
          {
            if (Feature != null)
            {
              ((AutoRangeFeature)Feature).EndPoint = args.MeasureCarotidPoint;
            }
            
            break;
          }
          case MouseActionEnum.MouseDown:
            
          {
            // The second press sets the final end point before OnMeasureFinished runs, so the
            // finish step sees the completed range.
            if (Feature != null)
            {
              ((AutoRangeFeature)Feature).EndPoint = args.MeasureCarotidPoint;
              ((AutoRangeFeature)Feature).OnMeasureFinished();
            }
            DrawingStatus = MeasureDrawingStatus.Finished;
            
            break;
          }
        }
      }

      // Every path except a starting press ends here.
      return false;
    }
  }
}
