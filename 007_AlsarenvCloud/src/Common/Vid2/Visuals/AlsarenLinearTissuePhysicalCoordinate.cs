/*
 * Adds a Steer value to the tissue coordinate so it can be round-tripped through bytes. ToBytes
 * appends Steer after the four tissue doubles from the parent. FromBytes requires a LinearTissue
 * type byte, then reads depth start, depth end, width, beam position and steer. The convex layout
 * has the same number of doubles, but its fifth one is zero radius, so the type byte is what tells
 * the two apart.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenLinearTissuePhysicalCoordinate : AlsarenTissuePhysicalCoordinate
    {
        public double Steer { get; }

        public AlsarenLinearTissuePhysicalCoordinate(double depthEnd, double depthStart, double width,
            double beamPosition, double steer) : base(depthEnd, depthStart, width, beamPosition)
        {
            Type = PhysicalCoordinateType.LinearTissue;
            Steer = steer;
        }

        public override byte[] ToBytes()
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                var baseBytes = base.ToBytes();
                ms.Write(baseBytes, 0, baseBytes.Length);
                // Puts the stream at its end so Steer is appended after the parent bytes instead
                // of overwriting them.
                ms.Position = ms.Length;
                var w = new AlsarenStreamWriter(ms);
                w.WriteDouble(Steer);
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
                var coordinateType = (PhysicalCoordinateType)r.ReadByte();
                if (coordinateType != PhysicalCoordinateType.LinearTissue)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.LinearTissue, coordinateType));
                }
                var depthStart = r.ReadDouble();
                var depthEnd = r.ReadDouble();
                var width = r.ReadDouble();
                var beamPosition = r.ReadDouble();
                // Any bytes after steer are left unread; FromBytes does not check that the whole
                // array was consumed.
                var steer = r.ReadDouble();
                result = new AlsarenLinearTissuePhysicalCoordinate(depthEnd, depthStart, width, beamPosition, steer);
            }
            return result;
        }
    }
}
