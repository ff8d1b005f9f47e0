/*
 * Base for physical coordinate variants, each identified by a leading type byte. The base ToBytes
 * writes just that byte, and FromBytes reads it to pick the subtype whose own FromBytes parses the
 * block.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public abstract class AlsarenPhysicalCoordinate
    {
        public PhysicalCoordinateType Type { get; protected set; }

        /// <summary>
        /// Virtual so that subtypes can extend the block; the type byte must stay first because
        /// FromBytes dispatches on it.
        /// </summary>
        public virtual byte[] ToBytes()
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(stream);
                writer.WriteByte((byte) Type);
                bytes = stream.ToArray();
            }

            return bytes;
        }

        public static AlsarenPhysicalCoordinate FromBytes(byte[] bytes)
        {
            AlsarenPhysicalCoordinate coordinate = null;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                // The byte is only peeked here; each case hands the whole original array to the
                // subtype, which therefore starts reading at offset 0 again.
                var type = (PhysicalCoordinateType) reader.ReadByte();
                // A type byte with no matching case leaves the result null, which Alsaren2DVisual
                // then stores in its map as it is.
                switch (type)
                {
                    case PhysicalCoordinateType.ConvexTissue:
                        coordinate = AlsarenConvexTissuePhysicalCoordinate.FromBytes(bytes);
                        break;
                    case PhysicalCoordinateType.LinearTissue:
                        coordinate = AlsarenLinearTissuePhysicalCoordinate.FromBytes(bytes);
                        break;
                    case PhysicalCoordinateType.ConvexTVTissue:
                        coordinate = AlsarenConvexTVTissuePhysicalCoordinate.FromBytes(bytes);
                        break;
                    case PhysicalCoordinateType.LinearTVTissue:
                        coordinate = AlsarenLinearTVTissuePhysicalCoordinate.FromBytes(bytes);
                        break;
                    case PhysicalCoordinateType.Doppler:
                        coordinate = AlsarenDopplerPhysicalCoordinate.FromBytes(bytes);
                        break;
                    case PhysicalCoordinateType.TissueTimeMotion:
                        coordinate = AlsarenTissueTimeMotionPhysicalCoordinate.FromBytes(bytes);
                        break;
                    case PhysicalCoordinateType.MAM:
                        coordinate = AlsarenMAMPhysicalCoordinate.FromBytes(bytes);
                        break;
                    case PhysicalCoordinateType.PWV:
                        coordinate = AlsarenPWVPhysicalCoordinate.FromBytes(bytes);
                        break;
                }
            }

            return coordinate;
        }
    }
}
