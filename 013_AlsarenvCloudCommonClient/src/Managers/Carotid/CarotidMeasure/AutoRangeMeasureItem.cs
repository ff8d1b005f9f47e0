/*
 * Measures between two points set with the mouse. The first click puts the start and end at the
 * same point, moves update the end, and a second click fixes the end and calls OnMeasureFinished.
 * The IMTType given by the subclass is passed to each new AutoRangeFeature. A click on a finished
 * measurement clears it and starts a new one in the same call.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public abstract class AutoRangeMeasureItem : Carotid3DMeasureItem
    {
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

            switch (DrawingStatus)
            {
                case MeasureDrawingStatus.Finished:
                    switch (args.MouseActionEnum)
                    {
                        case MouseActionEnum.MouseDown:
                            Feature = null;
                            DrawingStatus = MeasureDrawingStatus.Waiting;
                            break;
                        case MouseActionEnum.MouseUp:
                            break;
                        case MouseActionEnum.MouseMove:
                            break;
                    }

                    break;
            }

            // Reached in the same call after a Finished item is reset, so the resetting click also
            // sets the new start point.
            if (DrawingStatus == MeasureDrawingStatus.Waiting)
            {
                switch (args.MouseActionEnum)
                {
                    case MouseActionEnum.MouseDown:
                        // Feature is non-null here only if it was assigned from outside this
                        // method, because the reset above always clears it.
                        if (Feature == null)
                        {
                            Feature = new AutoRangeFeature(args.MeasureCarotidPoint,args.MeasureCarotidPoint, _searchHeightType);
                        }
                        else
                        {
                            ((AutoRangeFeature)Feature).StartPoint = args.MeasureCarotidPoint;
                            ((AutoRangeFeature)Feature).EndPoint = args.MeasureCarotidPoint;
                        }
                        DrawingStatus = MeasureDrawingStatus.Running;
                        return true;
                    case MouseActionEnum.MouseUp:
                        break;
                    case MouseActionEnum.MouseMove:
                        break;
                }
            }
            else if (DrawingStatus == MeasureDrawingStatus.Running)
            {
                switch (args.MouseActionEnum)
                {
                    case MouseActionEnum.MouseDown:
                        // OnMeasureFinished runs only on this second click, after the final end
                        // point is set.
                        if (Feature != null)
                        {
                            ((AutoRangeFeature)Feature).EndPoint = args.MeasureCarotidPoint;
                            ((AutoRangeFeature)Feature).OnMeasureFinished();
                        }
                        DrawingStatus = MeasureDrawingStatus.Finished;
                        break;
                    case MouseActionEnum.MouseUp:
                        break;
                    case MouseActionEnum.MouseMove:
                        if (Feature != null) ((AutoRangeFeature)Feature).EndPoint = args.MeasureCarotidPoint;
                        break;
                }
            }

            return false;
        }
    }
}
