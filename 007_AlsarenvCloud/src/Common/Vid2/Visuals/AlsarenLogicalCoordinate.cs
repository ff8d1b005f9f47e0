/*
 * Holds an area's flip flags, region, and X and Y units, and converts them to a fixed 36-byte
 * block: two bool bytes, two unit bytes, then four doubles for the region's Left, Top, Right and
 * Bottom. Alsaren2DVisual stores one such block per area type.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenLogicalCoordinate
    {
        public bool IsFlipHorizontal { get; }

        public bool IsFlipVertical { get; }

        public AlsarenRect Region { get; }

        public AlsarenUnit XUnit { get; }

        public AlsarenUnit YUnit { get; }

        /// <summary>
        /// The parameter order differs from the byte order in ToBytes, where the units come before
        /// the region; FromBytes maps each value back to the right parameter.
        /// </summary>
        public AlsarenLogicalCoordinate(bool isFlipHorizontal,
            bool isFlipVertical,
            AlsarenRect region, 
            AlsarenUnit xUnit,
            AlsarenUnit yUnit)
        {
            YUnit = yUnit;
            XUnit = xUnit;
            Region = region;
            IsFlipVertical = isFlipVertical;
            IsFlipHorizontal = isFlipHorizontal;
        }

        public byte[] ToBytes()
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(stream);
                writer.WriteBool(IsFlipHorizontal);
                writer.WriteBool(IsFlipVertical);
                writer.WriteByte((byte)XUnit);
                writer.WriteByte((byte)YUnit);
                writer.WriteDouble(Region.Left);
                writer.WriteDouble(Region.Top);
                writer.WriteDouble(Region.Right);
                writer.WriteDouble(Region.Bottom);
                bytes = stream.ToArray();
            }

            return bytes;
        }

        public static AlsarenLogicalCoordinate FromBytes(byte[] bytes)
        {
            AlsarenLogicalCoordinate logicalCoordinate;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var isFlipHorizontal = reader.ReadBool();
                var isFlipVertical = reader.ReadBool();
                // Units are stored as one byte each, so their enum values must fit in 0 to 255 to
                // round-trip.
                var xUnit = (AlsarenUnit)reader.ReadByte();
                var yUnit = (AlsarenUnit)reader.ReadByte();
                var left = reader.ReadDouble();
                var top = reader.ReadDouble();
                var right = reader.ReadDouble();
                var bottom = reader.ReadDouble();
                // The region is rebuilt from the points (Left, Top) and (Right, Bottom), the four
                // values ToBytes wrote in that order.
                var region = new AlsarenRect(new AlsarenPoint(left, top), new AlsarenPoint(right, bottom));
                logicalCoordinate = new AlsarenLogicalCoordinate(isFlipHorizontal, isFlipVertical, region, xUnit, yUnit);
            }

            return logicalCoordinate;
        }
    }
}
