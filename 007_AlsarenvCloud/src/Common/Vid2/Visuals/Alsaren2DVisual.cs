/*
 * Extends the base visual with per-area physical and logical coordinate maps and their byte form.
 * ToBytes appends to the base output a one-byte count and then pairs of area type and
 * length-prefixed coordinate, first for physical and then for logical coordinates. FromBytes reads
 * the leading visual fields itself, builds the visual and fills both maps. Its reading order must
 * therefore match what the base ToBytes writes, followed by these two sections.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class Alsaren2DVisual : AlsarenVisual
    {
        public Dictionary<AlsarenVisualAreaType, AlsarenLogicalCoordinate> LogicalCoordinates { get; }

        public Dictionary<AlsarenVisualAreaType, AlsarenPhysicalCoordinate> PhysicalCoordinates { get; }

        public Alsaren2DVisual()
        {
            VisualType = AlsarenVisualType.V2D;
            LogicalCoordinates = new Dictionary<AlsarenVisualAreaType, AlsarenLogicalCoordinate>();
            PhysicalCoordinates = new Dictionary<AlsarenVisualAreaType, AlsarenPhysicalCoordinate>();
        }

        public override byte[] ToBytes()
        {
            // The base block is copied without a prefix, so the coordinate sections start right
            // after it and only the field order tells the reader where they begin.
            var visualBytes = base.ToBytes();
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                stream.Write(visualBytes, 0, visualBytes.Length);
                var writer = new AlsarenStreamWriter(stream);
                writer.WriteByte((byte) PhysicalCoordinates.Count);
                // Keys are written in dictionary enumeration order; the reader does not depend on
                // that order, only on each type byte staying paired with its block.
                foreach (var areaType in PhysicalCoordinates.Keys)
                {
                    writer.WriteByte((byte) areaType);
                    writer.WriteBytes(PhysicalCoordinates[areaType].ToBytes());
                }
                
                writer.WriteByte((byte) LogicalCoordinates.Count);
                foreach (var areaType in LogicalCoordinates.Keys)
                {
                    writer.WriteByte((byte) areaType);
                    writer.WriteBytes(LogicalCoordinates[areaType].ToBytes());
                }

                bytes = stream.ToArray();
            }

            return bytes;
        }

        /// <summary>
        /// Returns null rather than throwing when the type byte is not V2D.
        /// </summary>
        public static new AlsarenVisual FromBytes(byte[] bytes)
        {
            Alsaren2DVisual visual = null;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var visualType = (AlsarenVisualType) reader.ReadByte();
                // The display mode comes second in the stream but is assigned last, after the
                // coordinates are filled.
                var mode = (AlsarenDisplayMode) reader.ReadByte();

                if (visualType == AlsarenVisualType.V2D)
                {
                    var indicator = (AlsarenVisualIndicator) reader.ReadByte();
                    var modeType = (AlsarenModeType) reader.ReadByte();
                    var modeCount = reader.ReadByte();
                    var modes = new List<AlsarenMode>();
                    for (var i = 0; i < modeCount; i++)
                    {
                        var mod = AlsarenMode.FromBytes(reader.ReadBytes());
                        modes.Add(mod);
                    }

                    visual = new Alsaren2DVisual {Indicator = indicator};
                    foreach (var mode1 in modes)
                    {
                        visual.Modes.Add(mode1);
                    }

                    visual.ActiveModeType = modeType;
                    var phsCoordCount = reader.ReadByte();
                    var phsCoords = new Dictionary<AlsarenVisualAreaType, AlsarenPhysicalCoordinate>();
                    for (var i = 0; i < phsCoordCount; i++)
                    {
                        var areaType = (AlsarenVisualAreaType) reader.ReadByte();
                        var phsCoord = AlsarenPhysicalCoordinate.FromBytes(reader.ReadBytes());
                        // A repeated area type in the data makes Dictionary.Add throw
                        // ArgumentException, so each area type must appear at most once per
                        // section.
                        phsCoords.Add(areaType, phsCoord);
                    }

                    var logicalCoordCount = reader.ReadByte();
                    var logicalCoords = new Dictionary<AlsarenVisualAreaType, AlsarenLogicalCoordinate>();
                    for (var i = 0; i < logicalCoordCount; i++)
                    {
                        var areaType = (AlsarenVisualAreaType) reader.ReadByte();
                        var logicalCoord = AlsarenLogicalCoordinate.FromBytes(reader.ReadBytes());
                        logicalCoords.Add(areaType, logicalCoord);
                    }

                    // The maps are copied into the new visual because its coordinate properties
                    // have no setters and start empty from the constructor.
                    foreach (var areaType in phsCoords.Keys)
                    {
                        visual.PhysicalCoordinates.Add(areaType, phsCoords[areaType]);
                    }
                    
                    foreach (var areaType in logicalCoords.Keys)
                    {
                        visual.LogicalCoordinates.Add(areaType, logicalCoords[areaType]);
                    }

                    visual.DisplayMode = mode;
                }
            }

            return visual;
        }
    }
}
