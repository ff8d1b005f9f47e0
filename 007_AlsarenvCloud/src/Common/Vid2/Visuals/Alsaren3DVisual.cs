/*
 * Extends the base visual with a list of tissue 3D areas and their byte form. ToBytes appends to
 * the base output a one-byte area count and each area as a length-prefixed block. FromBytes reads
 * the leading visual fields itself in the same order as Alsaren2DVisual.FromBytes, then the modes
 * and areas, and returns null when the type byte is not V3D.
 */
using System.Collections.Generic;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class Alsaren3DVisual : AlsarenVisual
    {
        public IList<AlsarenTissue3DArea> Tissue3DAreas { get; }

        public Alsaren3DVisual()
        {
            VisualType = AlsarenVisualType.V3D;
            Tissue3DAreas = new List<AlsarenTissue3DArea>();
        }

        public override byte[] ToBytes()
        {
            var visualBytes = base.ToBytes();
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                stream.Write(visualBytes, 0, visualBytes.Length);
                var writer = new AlsarenStreamWriter(stream);
                // The count is one byte, so it reads back in the range 0 to 255.
                writer.WriteByte((byte) Tissue3DAreas.Count);
                foreach (var area in Tissue3DAreas)
                {
                    writer.WriteBytes(area.ToBytes());
                }

                bytes = stream.ToArray();
            }

            return bytes;
        }

        public static new AlsarenVisual FromBytes(byte[] bytes)
        {
            Alsaren3DVisual visual = null;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var visualType = (AlsarenVisualType) reader.ReadByte();
                var mode = (AlsarenDisplayMode) reader.ReadByte();

                if (visualType == AlsarenVisualType.V3D)
                {
                    var indicator = (AlsarenVisualIndicator) reader.ReadByte();
                    // Unlike the 2D reader, this creates the visual before reading the mode list;
                    // the fields are still consumed in the same stream order.
                    visual = new Alsaren3DVisual {Indicator = indicator};
                    var modeType = (AlsarenModeType) reader.ReadByte();
                    var modeCount = reader.ReadByte();
                    var modes = new List<AlsarenMode>();
                    for (var i = 0; i < modeCount; i++)
                    {
                        var mod = AlsarenMode.FromBytes(reader.ReadBytes());
                        modes.Add(mod);
                    }

                    foreach (var mode1 in modes)
                    {
                        visual.Modes.Add(mode1);
                    }

                    visual.ActiveModeType = modeType;
                    var areaCount = reader.ReadByte();
                    var areas = new List<AlsarenTissue3DArea>();
                    for (var i = 0; i < areaCount; i++)
                    {
                        var area = AlsarenTissue3DArea.FromBytes(reader.ReadBytes());
                        areas.Add(area);
                    }

                    // Areas are added one by one because Tissue3DAreas has no setter and the
                    // constructor starts it empty.
                    foreach (var area in areas)
                    {
                        visual.Tissue3DAreas.Add(area);
                    }

                    // DisplayMode is assigned last, after the areas are filled, although it was
                    // read second.
                    visual.DisplayMode = mode;
                }
            }

            return visual;
        }
    }
}
