/*
 * Holds a mode's name, display name and type, stored as two length-prefixed UTF-16 strings
 * followed by the type as one byte. Both visual classes embed each mode as its own length-prefixed
 * block, so ToBytes and FromBytes only need to agree with each other.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenMode
    {
        public string Name { get; }

        public string DisplayName { get; }

        public AlsarenModeType Type { get; }

        public AlsarenMode(string name, string displayName, AlsarenModeType type)
        {
            Name = name;
            DisplayName = displayName;
            Type = type;
        }

        public byte[] ToBytes()
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(stream);
                writer.WriteString(Name);
                writer.WriteString(DisplayName);
                writer.WriteByte((byte) Type);
                bytes = stream.ToArray();
            }

            return bytes;
        }

        /// <summary>
        /// Reads the name, display name and type in the order ToBytes wrote them, each string
        /// through its own length prefix.
        /// </summary>
        public static AlsarenMode FromBytes(byte[] bytes)
        {
            AlsarenMode mode;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var name = reader.ReadString();
                var displayName = reader.ReadString();
                var type = (AlsarenModeType) reader.ReadByte();
                mode = new AlsarenMode(name, displayName, type);
            }

            return mode;
        }
    }
}
