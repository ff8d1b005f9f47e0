/*
 * Defines the typed values stored in VidExtendedData: a generic base with a Value of type T and an
 * abstract Type, plus one subclass for each supported primitive. Each subclass's Type member is
 * the name written into the serialized key. VidExtendedData.FromBytes has one case per member that
 * builds the matching subclass, so adding a value type means changing both places.
 */
using System;

namespace Alsaren.vCloud.Common.Vid2
{
    public abstract class VidValueElement<T> : IVidValue
    {
        /// <summary>
        /// Names the kind of value; its text form is written into the serialized key.
        /// </summary>
        public abstract ValueType Type { get; }

        public T Value { get; protected set; }

        /// <summary>
        /// The argument is not stored here, so each subclass assigns Value in its own constructor.
        /// </summary>
        protected VidValueElement(T value)
        {
           
        }

        /// <summary>
        /// Returns Value boxed as an object, so VidExtendedData.ToBytes can format any T with a
        /// single Convert.ToString call.
        /// </summary>
        public object GetValue()
        {
            return Value;
        }
    }

    public class VidIntegerValueElement : VidValueElement<int>
    {
        public VidIntegerValueElement(int value):base(value)
        {
            Value = value;
        }

        public override ValueType Type => ValueType.Integer;
    }

    public class VidStringValueElement : VidValueElement<string>
    {
        public override ValueType Type => ValueType.String;

        public VidStringValueElement(string value):base(value)
        {
            Value = value;
        }
    }

    public class VidDoubleValueElement : VidValueElement<double>
    {
        public override ValueType Type => ValueType.Double;

        public VidDoubleValueElement(double value):base(value)
        {
            Value = value;
        }
    }

    public class VidFloatValueElement : VidValueElement<float>
    {
        public override ValueType Type => ValueType.Float;

        public VidFloatValueElement(float value):base(value)
        {
            Value = value;
        }
    }
    
    public class VidUintValueElement : VidValueElement<uint>
    {
        public override ValueType Type => ValueType.Uint;

        public VidUintValueElement(uint value):base(value)
        {
            Value = value;
        }
    }
    public class VidShortValueElement : VidValueElement<Int16>
    {
        public override ValueType Type => ValueType.Short;

        public VidShortValueElement(Int16 value):base(value)
        {
            Value = value;
        }
    }
    public class VidUshortValueElement : VidValueElement<UInt16>
    {
        public override ValueType Type => ValueType.Ushort;

        public VidUshortValueElement(UInt16 value):base(value)
        {
            Value = value;
        }
    }
    public class VidLongValueElement : VidValueElement<long>
    {
        public override ValueType Type => ValueType.Long;

        public VidLongValueElement(long value):base(value)
        {
            Value = value;
        }
    }
    public class VidUlongValueElement : VidValueElement<ulong>
    {
        public override ValueType Type => ValueType.Ulong;

        public VidUlongValueElement(ulong value):base(value)
        {
            Value = value;
        }
    }
    public class VidByteValueElement : VidValueElement<byte>
    {
        public override ValueType Type => ValueType.Byte;

        public VidByteValueElement(byte value):base(value)
        {
            Value = value;
        }
    }
}
