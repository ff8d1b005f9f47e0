/*
 * Tags a tissue time-motion coordinate as PWV and reads it back from bytes. It inherits ToBytes,
 * so after the type byte its layout is min, max, sweep speed, depth start, depth end. FromBytes
 * accepts only a PWV type byte and rebuilds the object from those five doubles.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenPWVPhysicalCoordinate : AlsarenTissueTimeMotionPhysicalCoordinate
    {
        public AlsarenPWVPhysicalCoordinate(double sweepSpeed, double max, double min, double depthStart, double depthEnd)
            : base(sweepSpeed, max, min, depthStart, depthEnd)
        {
            // Replaces the TissueTimeMotion tag that the base constructor assigned.
            Type = PhysicalCoordinateType.PWV;
        }

        public static AlsarenPhysicalCoordinate FromBytes(byte[] bytes)
        {
            AlsarenPhysicalCoordinate result;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var r = new AlsarenStreamReader(ms);
                var type = (PhysicalCoordinateType)r.ReadByte();
                if (type != PhysicalCoordinateType.PWV)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.PWV, type));
                }
                var min = r.ReadDouble();
                var max = r.ReadDouble();
                var sweepSpeed = r.ReadDouble();
                var depthStart = r.ReadDouble();
                var depthEnd = r.ReadDouble();
                // Passing the locals in constructor order puts sweepSpeed first, although it was
                // read third.
                result = new AlsarenPWVPhysicalCoordinate(sweepSpeed, max, min, depthStart, depthEnd);
            }
            return result;
        }
    }
}
