/*
 * Adds a ZeroRadius value to the tissue coordinate and serializes it. ToBytes appends ZeroRadius
 * after the tissue fields written by the parent. FromBytes reverses that: one type byte that must
 * be ConvexTissue, then depth start, depth end, width, beam position and zero radius. A leading
 * byte naming any other kind, including LinearTVTissue, which shares this field layout, makes
 * FromBytes throw InvalidCastException.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenConvexTissuePhysicalCoordinate : AlsarenTissuePhysicalCoordinate
    {
        public double ZeroRadius { get; private set; }

        public AlsarenConvexTissuePhysicalCoordinate(double depthEnd, double depthStart, double width,
            double beamPosition, double zeroRadius) : base(depthEnd, depthStart, width, beamPosition)
        {
            // Overrides the Tissue tag set by the base constructor; subclass constructors in turn
            // overwrite this one.
            Type = PhysicalCoordinateType.ConvexTissue;
            ZeroRadius = zeroRadius;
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
                w.WriteDouble(ZeroRadius);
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
                if (coordinateType != PhysicalCoordinateType.ConvexTissue)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.ConvexTissue, coordinateType));
                }
                var depthStart = r.ReadDouble();
                var depthEnd = r.ReadDouble();
                var width = r.ReadDouble();
                var beamPosition = r.ReadDouble();
                var zeroRadius = r.ReadDouble();
                // Arguments are passed end-first to match the constructor signature, the reverse
                // of the order they were read in.
                result = new AlsarenConvexTissuePhysicalCoordinate(depthEnd, depthStart, width, beamPosition, zeroRadius);
            }
            return result;
        }
    }
}
