/*
 * Holds typed values keyed by a group/element tag and turns them into text pairs and back. For
 * each entry, ToBytes writes a "group,element,type" key string and then the value as an
 * invariant-culture string. FromBytes reads those pairs and picks a value class from the type
 * name. The constructor adds a Vid/Version entry with value 1, so every instance has one, and
 * FromBytes skips any version entry it reads. Any exception during reading yields null.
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
        /// Each access returns a new tag, so compare against it by Group and Element, as FromBytes
        /// does, not by reference.
        /// </summary>
        public static VidTag VersionTag { get => new VidTag("Vid", "Version"); }
        public static VidIntegerValueElement VersionValue { get => new VidIntegerValueElement(1); }

        /// <summary>
        /// VidTag overrides neither Equals nor GetHashCode, so keys are told apart by reference:
        /// two tags with equal strings are separate keys, and a lookup needs the same instance.
        /// </summary>
        public Dictionary<VidTag, IVidValue> Data { get; set; }

        public VidExtendedData(Dictionary<VidTag, IVidValue> data)
        {
            Data = data;
            // Adds to the caller's dictionary itself, so the version entry is counted in
            // Data.Count and written by ToBytes.
            Add(VersionTag, VersionValue);
        }

        public void Add(VidTag key, IVidValue value)
        {
            Data.Add(key, value);
        }

        public byte[] ToBytes()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                AlsarenStreamWriter writer = new AlsarenStreamWriter(stream);
                // The count goes first, version entry included, so the reader knows how many
                // key/value string pairs follow.
                writer.WriteInt(Data.Count);

                for (var i = 0; i < Data.Count; i++)
                {
                    var vidTag = Data.ElementAt(i).Key;
                    var valueElement = Data.ElementAt(i).Value;

                    // For example, tag ("Exam","Depth") with a double 3.5 gives the key
                    // "Exam,Depth,Double" and then the value "3.5".
                    var keyString = $"{vidTag.Group},{vidTag.Element},{valueElement.Type}";
                    writer.WriteString(keyString);

                    // The value is formatted with the invariant culture so any reader can parse it.
                    var valueString = Convert.ToString(valueElement.GetValue(), CultureInfo.InvariantCulture);
                    writer.WriteString(valueString);
                }
                return stream.ToArray();
            }
        }

        public static VidExtendedData FromBytes(byte[] data)
        {
            try
            {
                // Null or empty input falls through to the final return null.
                if (data != null && data.Any())
                {
                    using (MemoryStream stream = new MemoryStream(data))
                    {
                        stream.Position = 0;

                        AlsarenStreamReader reader = new AlsarenStreamReader(stream);
                        var dataCount = reader.ReadInt();
                        // A count of zero or less, or above the array length, gives null; a
                        // 12-byte array that claims 100 entries is rejected.
                        if (dataCount > 0 && dataCount <= data.Length)
                        {
                            VidExtendedData obj = new VidExtendedData(new Dictionary<VidTag, IVidValue>());
                            for (int i = 0; i < dataCount; i++)
                            {
                                var keyString = reader.ReadString();
                                // A Group or Element that contains a comma splits into more than
                                // three parts, and the whole result becomes null.
                                var keyArray = keyString.Split(',');
                                if (keyArray.Length != 3)
                                {
                                    obj = null;
                                    break;
                                }

                                var vidTag = new VidTag(keyArray[0], keyArray[1]);

                                var valueString = reader.ReadString();
                                // Parses the type name written by ToBytes, such as "Double"; an
                                // unknown name throws, and the catch returns null.
                                var valueType = (ValueType)Enum.Parse(typeof(ValueType), keyArray[2]);

                                IVidValue vidValue = null;
                                switch (valueType)
                                {
                                    case ValueType.String:
                                        vidValue = new VidStringValueElement(valueString);
                                        break;
                                    case ValueType.Double:
                                        vidValue = new VidDoubleValueElement(double.Parse(valueString, CultureInfo.InvariantCulture));
                                        break;
                                    case ValueType.Float:
                                        vidValue = new VidFloatValueElement(float.Parse(valueString, CultureInfo.InvariantCulture));
                                        break;
                                    case ValueType.Integer:
                                        vidValue = new VidIntegerValueElement(int.Parse(valueString));
                                        break;
                                    case ValueType.Long:
                                        vidValue = new VidLongValueElement(long.Parse(valueString));
                                        break;
                                    case ValueType.Uint:
                                        vidValue = new VidUintValueElement(uint.Parse(valueString));
                                        break;
                                    case ValueType.Ulong:
                                        vidValue = new VidUlongValueElement(ulong.Parse(valueString));
                                        break;
                                    case ValueType.Ushort:
                                        vidValue = new VidUshortValueElement(ushort.Parse(valueString));
                                        break;
                                    case ValueType.Byte:
                                        vidValue = new VidByteValueElement(byte.Parse(valueString));
                                        break;
                                    case ValueType.Short:
                                        vidValue = new VidShortValueElement(short.Parse(valueString));
                                        break;
                                    // A type name that parses but has no case here leaves vidValue
                                    // null, and the entry is added with a null value.
                                    default:
                                        break;
                                }
                                // A read Vid,Version entry is skipped, since the constructor
                                // already added the version entry.
                                if (vidTag.Group != VersionTag.Group || vidTag.Element != VersionTag.Element)
                                    obj?.Add(vidTag, vidValue);
                            }

                            return obj;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }
    }

    public class VidTag
    {
        /// <summary>
        /// Group and Element are stored as given; ToBytes joins them with commas, so neither should
        /// contain a comma.
        /// </summary>
        public VidTag(string group, string element)
        {
            Group = group;
            Element = element;
        }

        public string Group { get; set; }
        public string Element { get; set; }
    }

    public abstract class VidValueElement<T> : IVidValue
    {
        /// <summary>
        /// Its name is written into the key string and parsed back, so each subclass's Type needs a
        /// matching case in FromBytes.
        /// </summary>
        public abstract ValueType Type { get; }

        /// <summary>
        /// Returns the value boxed as object; ToBytes converts it to text with the invariant
        /// culture.
        /// </summary>
        public object GetValue()
        {
            return Value;
        }

        /// <summary>
        /// The argument is ignored here; each subclass assigns Value in its own constructor, and
        /// one that does not leaves Value at its default.
        /// </summary>
        protected VidValueElement(T value)
        { }

        public T Value { get; protected set; }
    }

    public class VidIntegerValueElement : VidValueElement<Int32>
    {
        public VidIntegerValueElement(int value) : base(value)
        {
            Value = value;
        }

        public override ValueType Type { get => ValueType.Integer; }
    }

    public class VidStringValueElement : VidValueElement<string>
    {
        public override ValueType Type { get => ValueType.String; }


        public VidStringValueElement(string value) : base(value)
        {
            Value = value;
        }
    }

    public class VidDoubleValueElement : VidValueElement<Double>
    {
        public override ValueType Type { get => ValueType.Double; }


        public VidDoubleValueElement(double value) : base(value)
        {
            Value = value;
        }
    }

    public class VidFloatValueElement : VidValueElement<float>
    {
        public override ValueType Type { get => ValueType.Float; }


        public VidFloatValueElement(float value) : base(value)
        {
            Value = value;
        }
    }

    public class VidUintValueElement : VidValueElement<uint>
    {
        public override ValueType Type { get => ValueType.Uint; }

        public VidUintValueElement(uint value) : base(value)
        {
            Value = value;
        }
    }

    public class VidShortValueElement : VidValueElement<short>
    {
        public override ValueType Type { get => ValueType.Short; }
        public VidShortValueElement(short value) : base(value)
        {
            Value = value;
        }
    }

    public class VidUshortValueElement : VidValueElement<ushort>
    {
        public override ValueType Type { get => ValueType.Ushort; }

        public VidUshortValueElement(ushort value) : base(value)
        {
            Value = value;
        }
    }

    public class VidLongValueElement : VidValueElement<long>
    {
        public override ValueType Type { get => ValueType.Long; }
        public VidLongValueElement(long value) : base(value)
        {
            Value = value;
        }
    }

    public class VidUlongValueElement : VidValueElement<ulong>
    {
        public override ValueType Type { get => ValueType.Ulong; }


        public VidUlongValueElement(ulong value) : base(value)
        {
            Value = value;
        }
    }

    public class VidByteValueElement : VidValueElement<byte>
    {
        public override ValueType Type { get => ValueType.Byte; }

        public VidByteValueElement(byte value) : base(value)
        {
            Value = value;
        }
    }
}
