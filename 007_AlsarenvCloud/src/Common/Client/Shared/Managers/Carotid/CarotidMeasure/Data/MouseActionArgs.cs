/*
 * Immutable pairing of a mouse action kind with the point where it happened, passed to an
 * annotation item's Execute to drive its drawing state.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data
{
    public class MouseActionArgs
    {
        public MouseActionEnum MouseActionEnum { get; }

        public MeasureCarotidPoint MeasureCarotidPoint { get; }

        public MouseActionArgs(MouseActionEnum mouseActionEnum, MeasureCarotidPoint measureCarotidPoint)
        {
            MouseActionEnum = mouseActionEnum;
            MeasureCarotidPoint = measureCarotidPoint;
        }
    }
}
