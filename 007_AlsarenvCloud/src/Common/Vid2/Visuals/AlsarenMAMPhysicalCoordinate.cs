/*
 * Tags a tissue time-motion coordinate as MAM and reads it back from bytes. It inherits ToBytes,
 * so after the type byte its layout is min, max, sweep speed, depth start, depth end. FromBytes
 * accepts only a MAM type byte and rebuilds the object from those five doubles.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenMAMPhysicalCoordinate : AlsarenTissueTimeMotionPhysicalCoordinate
    {
        public AlsarenMAMPhysicalCoordinate(double sweepSpeed, double max, double min, double depthStart, double depthEnd)
            : base(sweepSpeed, max, min, depthStart, depthEnd)
        {
            // Replaces the TissueTimeMotion tag that the base constructor assigned.
            Type = PhysicalCoordinateType.MAM;
        }

        public static AlsarenPhysicalCoordinate FromBytes(byte[] bytes)
        {
            AlsarenPhysicalCoordinate result;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var r = new AlsarenStreamReader(ms);
                var type = (PhysicalCoordinateType)r.ReadByte();
                if (type != PhysicalCoordinateType.MAM)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.MAM, type));
                }
                var min = r.ReadDouble();
                var max = r.ReadDouble();
                var sweepSpeed = r.ReadDouble();
                var depthStart = r.ReadDouble();
                var depthEnd = r.ReadDouble();
                // Passing the locals in constructor order puts sweepSpeed first, although it was
                // read third.
                result = new AlsarenMAMPhysicalCoordinate(sweepSpeed, max, min, depthStart, depthEnd);
            }
            return result;
        }
    }
}
