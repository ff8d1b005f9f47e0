/*
 * Immutable point with double coordinates; as a class, two instances compare by reference.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data
{
    public class MeasureCarotidPoint
    {
        public double X { get; }

        public double Y { get; }

        public MeasureCarotidPoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
