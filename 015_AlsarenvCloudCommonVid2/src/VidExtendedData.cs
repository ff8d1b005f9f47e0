/*
 * Stores a dictionary of tagged, typed values together with a fixed version entry, and converts it
 * to and from a string-based byte layout. ToBytes writes the entry count, then for each entry a
 * key string of group, element and value type joined by commas, followed by the value formatted as
 * text. FromBytes reverses this, rebuilding each value with a switch on the type name. It returns
 * null for empty input, an out-of-range count, a malformed key, or any exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Alsaren.vCloud.Common.Vid2
{
    public class VidExtendedData
    {
        /// <summary>
        /// Each access builds a new tag, which matters because VidTag keys compare by reference:
        /// the version entry never collides with a caller's key, and FromBytes matches it by its
        /// Group and Element strings.
        /// </summary>
        public static VidTag VersionTag => new VidTag("Vid", "Version");
        public static VidIntegerValueElement VersionValue => new VidIntegerValueElement(1);

        public Dictionary<VidTag, IVidValue> Data { get; set; }

        public VidExtendedData(Dictionary<VidTag, IVidValue> data)
        {
            // The caller's dictionary is kept rather than copied, so the version entry is added to
            // that dictionary as well.
            Data = data;
            //version object is 1.
            Add(VersionTag, VersionValue);
        }

        public void Add(VidTag key, IVidValue value)
        {
            // Dictionary.Add throws if the same key instance is already present.
            Data.Add(key,value);
        }

        public byte[] ToBytes()
        {
            using (var ms = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(ms);
                // The count includes the version entry; for the three carotid values, for example,
                // it is 4.
                writer.WriteInt(Data.Count);
                for (var index = 0; index < Data.Count; index++)
                {
                    // ElementAt walks the dictionary from its start on every call, and entries are
                    // written in the dictionary's enumeration order.
                    var tag = Data.ElementAt(index).Key;
                    var value = Data.ElementAt(index).Value;
                    // The type name, such as Float, is what FromBytes later parses with
                    // Enum.Parse.
                    var keyStr = string.Format("{0},{1},{2}",tag.Group,tag.Element,value.Type);
                    writer.WriteString(keyStr);
                    // Numbers are formatted with the invariant culture so any reader can parse them.
                    var valueStr = Convert.ToString(value.GetValue(), CultureInfo.InvariantCulture);
                    writer.WriteString(valueStr);
                }

                return ms.ToArray();
            }
        }

        public static VidExtendedData FromBytes(byte[] data)
        {
            try
            {
                if (data != null && data.Any())
                {
                    using (var ms = new MemoryStream(data))
                    {
                        ms.Position = 0;
                        var reader = new AlsarenStreamReader(ms);
                        var elementCount = reader.ReadInt();
                        // The count is bounded by the input length; for example, a 10-byte input
                        // claiming 50 entries returns null without reading any entries.
                        if (elementCount > 0 && elementCount <= data.Length)
                        {
                            // The constructor adds its own version entry, so the stored one is
                            // skipped when read.
                            var valueData = new VidExtendedData(new Dictionary<VidTag, IVidValue>());
                            for (var index = 0; index < elementCount; index++)
                            {
                                var keyPair = reader.ReadString();
                                var splits = keyPair.Split(',');
                                // A Group or Element that contains a comma splits into more than
                                // three parts, so the whole read returns null.
                                if (splits.Length != 3)
                                {
                                    valueData = null;
                                    break;
                                }
                                
                                var tag = new VidTag(splits[0],splits[1]);
                                var valueStr = reader.ReadString();
                                // An unknown type name makes Enum.Parse throw, and the catch below
                                // turns that into a null result.
                                var valueType = (ValueType)Enum.Parse(typeof(ValueType),splits[2]);
                                IVidValue valueObject = null;

                                switch (valueType)
                                {
                                    case ValueType.String:
                                        valueObject = new VidStringValueElement(valueStr);
                                        break;
                                    case ValueType.Double:
                                        valueObject = new VidDoubleValueElement( double.Parse(valueStr, CultureInfo.InvariantCulture));
                                        break;
                                    case ValueType.Float:
                                        valueObject = new VidFloatValueElement( float.Parse(valueStr, CultureInfo.InvariantCulture));
                                        break;
                                    case ValueType.Integer:
                                        valueObject = new VidIntegerValueElement(int.Parse(valueStr));
                                        break;
                                    case ValueType.Long:
                                        valueObject = new VidLongValueElement(long.Parse(valueStr));
                                        break;
                                    case ValueType.Uint:
                                        valueObject = new VidUintValueElement(uint.Parse(valueStr));
                                        break;
                                    case ValueType.Ulong:
                                        valueObject = new VidUlongValueElement( ulong.Parse(valueStr));
                                        break;
                                    case ValueType.Ushort:
                                        valueObject = new VidUshortValueElement(ushort.Parse(valueStr));
                                        break;
                                    case ValueType.Byte:
                                        valueObject = new VidByteValueElement( byte.Parse(valueStr));
                                        break;
                                    case ValueType.Short:
                                        valueObject = new VidShortValueElement(short.Parse(valueStr));
                                        break;
                                }
                                
                                // Strings are compared because a tag just read from bytes is never
                                // the same instance as VersionTag.
                                if (tag.Group != VersionTag.Group || tag.Element != VersionTag.Element)
                                    valueData?.Add(tag,valueObject);
                            }

                            return valueData;
                        }
                    }
                }
            }
            catch (Exception )
            {
            }

            // This is reached for null or empty input, a count out of range, or after any
            // exception while reading or parsing.
            return null;
        }
    }
}
