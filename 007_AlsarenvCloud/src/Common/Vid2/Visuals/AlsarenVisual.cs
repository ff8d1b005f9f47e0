/*
 * Holds a visual's display settings and list of modes and serializes them; FromBytes dispatches on
 * the leading visual type byte. ToBytes writes the visual type, display mode, indicator, active
 * mode type and mode count as single bytes, then each mode's bytes in list order. FromBytes reads
 * only the first byte and hands the whole array to the 2D or 3D visual's FromBytes. For any other
 * value it returns null.
 */
using System.Collections.Generic;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenVisual
    {
        public AlsarenDisplayMode DisplayMode { get; set; }

        public AlsarenVisualIndicator Indicator { get; set; }

        public AlsarenModeType ActiveModeType { get; set; }

        public IList<AlsarenMode> Modes { get; }

        /// <summary>
        /// Not set by this class's constructor, so it keeps the enum's default value unless a
        /// derived type assigns it before ToBytes.
        /// </summary>
        protected AlsarenVisualType VisualType;

        public AlsarenVisual()
        {
            ActiveModeType = AlsarenModeType.Undefined;
            Modes = new List<AlsarenMode>();
            Indicator = AlsarenVisualIndicator.A;
            DisplayMode = AlsarenDisplayMode.Normal;
        }

        public virtual byte[] ToBytes()
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                var w = new AlsarenStreamWriter(ms);
                w.WriteByte((byte)VisualType);
                w.WriteByte((byte)DisplayMode);
                w.WriteByte((byte)Indicator);
                w.WriteByte((byte)ActiveModeType);
                // The count is cast to a byte, so it wraps past 255; 256 modes would be written as
                // a count of 0.
                w.WriteByte((byte)Modes.Count);
                foreach (var mode in Modes)
                {
                    w.WriteBytes(mode.ToBytes());
                }
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static AlsarenVisual FromBytes(byte[] bytes)
        {
            AlsarenVisual visual = null;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var r = new AlsarenStreamReader(ms);
                var visualType = (AlsarenVisualType)r.ReadByte();
                if (visualType == AlsarenVisualType.V2D)
                {
                    // Passes the full array, not the remainder, so the 2D reader starts again at
                    // the visual type byte.
                    visual = Alsaren2DVisual.FromBytes(bytes);
                }
                if (visualType == AlsarenVisualType.V3D)
                {
                    visual = Alsaren3DVisual.FromBytes(bytes);
                }
            }
            return visual;
        }
    }
}
