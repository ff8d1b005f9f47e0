/*
 * Abstract base for time-motion coordinates holding a sweep speed and a min/max range. ToBytes
 * appends Min, Max and SweepSpeed, in that order, after the bytes from its own parent, and
 * subclasses append their fields after these.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public abstract class AlsarenTimeMotionPhysicalCoordinate : AlsarenPhysicalCoordinate
    {
        public double SweepSpeed { get; }
        public double Max { get; }
        public double Min { get; }

        protected AlsarenTimeMotionPhysicalCoordinate(double sweepSpeed, double max, double min)
        {
            // Concrete subclasses overwrite this tag in their own constructors.
            Type = PhysicalCoordinateType.TimeMotion;
            Min = min;
            Max = max;
            SweepSpeed = sweepSpeed;
        }

        public override byte[] ToBytes()
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                var baseBytes = base.ToBytes();
                ms.Write(baseBytes, 0, baseBytes.Length);
                ms.Position = ms.Length;
                var w = new AlsarenStreamWriter(ms);
                w.WriteDouble(Min);
                w.WriteDouble(Max);
                w.WriteDouble(SweepSpeed);
                bytes = ms.ToArray();
            }
            return bytes;
        }
    }
}
