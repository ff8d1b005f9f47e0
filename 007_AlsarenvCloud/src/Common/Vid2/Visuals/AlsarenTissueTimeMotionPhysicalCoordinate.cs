/*
 * Adds a depth range to the time-motion coordinate and round-trips it through bytes. ToBytes
 * appends DepthStart and DepthEnd after the min, max and sweep speed doubles from the parent.
 * FromBytes requires a TissueTimeMotion type byte and reads those five doubles in that order. The
 * MAM and PWV subclasses reuse this ToBytes and only change the Type tag, so their FromBytes
 * methods read the same layout.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenTissueTimeMotionPhysicalCoordinate : AlsarenTimeMotionPhysicalCoordinate
    {
        public double DepthStart { get; }
        public double DepthEnd { get; }

        public AlsarenTissueTimeMotionPhysicalCoordinate(double sweepSpeed, double max, double min, double depthStart,
            double depthEnd) : base(sweepSpeed, max, min)
        {
            // Overwrites the TimeMotion tag from the base constructor; MAM and PWV overwrite it
            // again.
            Type = PhysicalCoordinateType.TissueTimeMotion;
            DepthEnd = depthEnd;
            DepthStart = depthStart;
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
                w.WriteDouble(DepthStart);
                w.WriteDouble(DepthEnd);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static AlsarenPhysicalCoordinate FromBytes(byte[] bytes)
        {
            AlsarenPhysicalCoordinate result;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var r = new AlsarenStreamReader(ms);
                var type = (PhysicalCoordinateType)r.ReadByte();
                if (type != PhysicalCoordinateType.TissueTimeMotion)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.TissueTimeMotion, type));
                }
                var min = r.ReadDouble();
                var max = r.ReadDouble();
                var sweepSpeed = r.ReadDouble();
                var depthStart = r.ReadDouble();
                var depthEnd = r.ReadDouble();
                // Always builds this exact class, and the check above rejects MAM or PWV type
                // bytes, so those must go through their own FromBytes.
                result = new AlsarenTissueTimeMotionPhysicalCoordinate(sweepSpeed, max, min, depthStart, depthEnd);
            }
            return result;
        }
    }
}
