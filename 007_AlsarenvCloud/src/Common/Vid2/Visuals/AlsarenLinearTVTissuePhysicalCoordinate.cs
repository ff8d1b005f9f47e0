/*
 * Reuses the convex tissue layout and serialization unchanged and differs only in its Type tag. It
 * has no ToBytes override, so it writes the same five doubles as its parent. Its FromBytes reads
 * those five back after requiring a LinearTVTissue type byte.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenLinearTVTissuePhysicalCoordinate : AlsarenConvexTissuePhysicalCoordinate
    {
        /// <summary>
        /// The zeroRadius argument is stored in the inherited ZeroRadius property.
        /// </summary>
        public AlsarenLinearTVTissuePhysicalCoordinate(double depthEnd, double depthStart, double width,
            double beamPosition, double zeroRadius)
            : base(depthEnd, depthStart, width, beamPosition, zeroRadius)
        {
            Type = PhysicalCoordinateType.LinearTVTissue;
        }

        public static AlsarenPhysicalCoordinate FromBytes(byte[] bytes)
        {
            AlsarenPhysicalCoordinate result;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var r = new AlsarenStreamReader(ms);
                var type = (PhysicalCoordinateType)r.ReadByte();
                if (type != PhysicalCoordinateType.LinearTVTissue)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.LinearTVTissue, type));
                }
                var depthStart = r.ReadDouble();
                var depthEnd = r.ReadDouble();
                var width = r.ReadDouble();
                var beamPosition = r.ReadDouble();
                var zeroRadius = r.ReadDouble();
                // Builds this class rather than the parent, so Type is LinearTVTissue again after
                // the round trip.
                result = new AlsarenLinearTVTissuePhysicalCoordinate(depthEnd, depthStart, width, beamPosition,
                    zeroRadius);
            }
            return result;
        }
    }
}
