/*
 * Extends the convex tissue coordinate with two more doubles and round-trips it through a byte
 * array. ToBytes takes the bytes from the parent chain and appends OriginalZeroRadius, then
 * OriginalRocx. The static FromBytes reads a type byte and requires it to be ConvexTVTissue. It
 * then reads seven doubles in their serialized order and passes them to the constructor.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenConvexTVTissuePhysicalCoordinate : AlsarenConvexTissuePhysicalCoordinate
    {
        public double OriginalZeroRadius { get; private set; }
        public double OriginalRocx { get; private set; }

        public AlsarenConvexTVTissuePhysicalCoordinate(double depthEnd, double depthStart, double width,
            double beamPosition, double zeroRadius, double originalZeroRadius, double originalRocx)
            : base(depthEnd, depthStart, width, beamPosition, zeroRadius)
        {
            // Base constructors run first and each assigns its own Type, so this assignment runs
            // last and leaves the object tagged ConvexTVTissue.
            Type = PhysicalCoordinateType.ConvexTVTissue;
            OriginalRocx = originalRocx;
            OriginalZeroRadius = originalZeroRadius;
        }

        public override byte[] ToBytes()
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                var baseBytes = base.ToBytes();
                ms.Write(baseBytes, 0, baseBytes.Length);
                // Keeps the writer appending after the parent bytes, so the two new doubles land
                // at the end of the array.
                ms.Position = ms.Length;
                var w = new AlsarenStreamWriter(ms);
                w.WriteDouble(OriginalZeroRadius);
                w.WriteDouble(OriginalRocx);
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
                if (type != PhysicalCoordinateType.ConvexTVTissue)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.ConvexTVTissue, type));
                }
                // In the byte layout depth start comes before depth end, although the constructor
                // takes depthEnd first; the named locals keep each argument in its right slot.
                var depthStart = r.ReadDouble();
                var depthEnd = r.ReadDouble();
                var width = r.ReadDouble();
                var beamPosition = r.ReadDouble();
                var zeroRadius = r.ReadDouble();
                var originalZeroRadius = r.ReadDouble();
                var originalRocx = r.ReadDouble();
                result = new AlsarenConvexTVTissuePhysicalCoordinate(depthEnd, depthStart, width, beamPosition, zeroRadius,
                    originalZeroRadius, originalRocx);
            }
            return result;
        }
    }
}
