/*
 * Defines the typed value holders that carry data for report elements. ElementValue<T> stores a
 * single value and raises ValueChanged only when the subclass's ValueEquals reports a real change.
 * It relies on each subclass's ConvertValue to turn loosely typed input, such as strings, into T.
 * The concrete types cover text, integers, floats, dates, file-path images and byte-array images.
 * ListElementValue<T> wraps a notification list of other values, forwards its change callbacks as
 * ListValueChanged, and decides duplicates and removals by comparing the items' inner values.
 * ImageInfo is a separate holder describing one image.
 */
namespace Alsaren.vCloud.Report.Shared.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using IUS.Common;
    using IUS.Common.IO;

    using Newtonsoft.Json;

    using Interfaces;

    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public abstract class ElementValue<T> : IElementValue
    {
        #region Events

        public event EventHandler ValueChanged;

        #endregion

        #region Properties

        private T _value;
        [DataMember]
        public T Value
        {
            get
            {
                return this._value;
            }

            set
            {
                // Assigning a value that compares equal neither stores it nor raises ValueChanged.
                // For FloatElementValue, equal means within Tolerance.
                if (this.ValueEquals(value))
                {
                    return;
                }

                this._value = value;

                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        [DataMember]
        public ValueType ValueType { get; protected set; }

        #endregion

        #region Constructor

        protected ElementValue(T value)
        {
            // Goes through the Value setter, so the subclass's ValueEquals runs before the
            // subclass constructor body does. A null argument compares equal to the default field,
            // which then simply stays at its default.
            this.Value = value;
        }

        #endregion

        protected abstract bool ValueEquals(T value);
        public abstract IElementValue Clone();

        #region IValueTypeElement Members
        /// <summary>
        /// Value-type contents such as int? are boxed into the returned object.
        /// </summary>
        public object GetValue()
        {
            return this.Value;
        }

        public void SetValue(object value)
        {
            // Writes the field directly, so unlike the Value setter and SetValueWithValueChanged
            // this skips the equality check and raises no ValueChanged.
            this._value = this.ConvertValue(value);
        }
        #endregion

        protected abstract T ConvertValue(object value);

        public void SetValueWithValueChanged(string value)
        {
            // Converts the text with the subclass's ConvertValue and assigns it through Value, so
            // ValueChanged fires only when the result differs.
            this.Value = this.ConvertValue(value);
        }
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class TextElementValue : ElementValue<string>
    {
        #region Constructor

        public TextElementValue(string value)
            : base(value)
        {
            // Set after the base constructor runs. CommentTextElementValue then overwrites it with
            // CommentString.
            this.ValueType = ValueType.String;
        }

        #endregion

        public override IElementValue Clone()
        {
            return new TextElementValue(Value);
        }

        protected override bool ValueEquals(string value)
        {
            return value == this.Value;
        }

        #region Override ElementValue methods

        protected override string ConvertValue(object value)
        {
            // Null stays null, and any other object becomes its ToString() text.
            return value?.ToString();
        }
        #endregion


    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class IntegerElementValue : ElementValue<int?>
    {
        #region Constructor

        public IntegerElementValue(int? value)
            : base(value)
        {
            this.ValueType = ValueType.Integer;
        }


        #endregion
        protected override bool ValueEquals(int? value)
        {
            return value == this.Value;
        }

        public override IElementValue Clone()
        {
            return new IntegerElementValue(this.Value);
        }

        /// <summary>
        /// Parses the object's text as a whole integer. For example, "12" or the int 12 give 12,
        /// while "12.5", "abc" or null give null.
        /// </summary>
        protected override int? ConvertValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            int result;
            if (int.TryParse(value.ToString(), out result))
            {
                return result;
            }

            return null;
        }
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class FloatElementValue : ElementValue<float?>
    {
        /// <summary>
        /// The largest difference at which two floats still count as equal in ValueEquals.
        /// </summary>
        private const double Tolerance = 0.0001;
        #region Constructor

        public FloatElementValue(float? value)
            : base(value)
        {
            this.ValueType = ValueType.Integer;
        }
        #endregion

        public override IElementValue Clone()
        {
            return new FloatElementValue(this.Value);
        }

        protected override bool ValueEquals(float? value)
        {
            // A null and a non-null value always differ, and two nulls are equal. Two numbers are
            // equal when they are closer than Tolerance: 1.00005 against 1.0 differs by 0.00005 <
            // 0.0001, so the setter keeps the old value and raises no event.
            if (value.HasValue != this.Value.HasValue)
            {
                return false;
            }

            if (!value.HasValue && !this.Value.HasValue)
            {
                return true;
            }

            return value.HasValue && Math.Abs(value.Value - this.Value.Value) < Tolerance;
        }

        protected override float? ConvertValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            float result;
            // float.TryParse without a culture argument reads the text with the current culture.
            // Text it cannot read becomes null rather than an error.
            if (float.TryParse(value.ToString(), out result))
            {
                return result;
            }

            return null;
        }
    }
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class DateTimeElementValue : ElementValue<DateTime?>
    {
        #region Constructor

        public DateTimeElementValue(DateTime? dateTime)
            : base(dateTime)
        {
            this.ValueType = ValueType.Datetime;
        }

        #endregion


        public override IElementValue Clone()
        {
            return new DateTimeElementValue(this.Value);
        }

        protected override bool ValueEquals(DateTime? value)
        {
            return value == this.Value;
        }
        protected override DateTime? ConvertValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            DateTime result;
            // Parsing uses the current culture's date formats. Unparseable text yields null.
            if (DateTime.TryParse(value.ToString(), out result))
            {
                return result;
            }

            return null;
        }
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public abstract class ImageElementValue<T> : ElementValue<T>, IImageElementValue
    {
        protected ImageElementValue(T value)
            : base(value)
        {
        }

        /// <summary>
        /// Exposes the value to IImageElementValue callers as a string. For a byte-array value, as
        /// in BufferImageValue, the as-cast yields null.
        /// </summary>
        string IImageElementValue.Value => (Value as string);

        Alsaren.IUS.Common.IO.IBuffer IImageElementValue.ImageBuffer => ImageBufferOfValue;

        /// <summary>The loaded image data of this value (FileImageValue.ImageBuffer); null here.</summary>
        protected virtual Alsaren.IUS.Common.IO.IBuffer ImageBufferOfValue => null;
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class FileImageValue : ImageElementValue<string>
    {
        #region Properties
        /// <summary>
        /// Marked JsonIgnore and not a DataMember, so the loaded image data is not serialized and
        /// only ExamDataId and the path text travel.
        /// </summary>
        [JsonIgnore]
        public IBuffer ImageBuffer { get; set; }

        protected override IBuffer ImageBufferOfValue => ImageBuffer;
        [DataMember]
        public string ExamDataId { get; set; }
        #endregion

        #region Constructor

        public FileImageValue(string value)
            : base(value)
        {
            this.ValueType = ValueType.FileImage;
        }

        #endregion
        public override IElementValue Clone()
        {
            // The clone shares the same ImageBuffer object rather than copying the image data.
            return new FileImageValue(this.Value)
            {
                ExamDataId = this.ExamDataId,
                ImageBuffer = this.ImageBuffer
            };
        }

        #region Override ElementValue methods

        protected override bool ValueEquals(string value)
        {
            return value == this.Value;
        }

        protected override string ConvertValue(object value)
        {
            return value?.ToString();
        }

        #endregion

    }
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class BufferImageValue : ImageElementValue<byte[]>
    {
        #region Constructor

        public BufferImageValue(byte[] value)
            : base(value)
        {
            this.ValueType = ValueType.BufferImage;
        }

        #endregion
        public override IElementValue Clone()
        {
            return new BufferImageValue(Value);
        }

        #region Override ElementValue methods

        protected override bool ValueEquals(byte[] value)
        {
            // Arrays compare by reference, so a different array holding identical bytes counts as
            // a change, and the setter stores it and raises ValueChanged.
            return value == this.Value;
        }

        protected override byte[] ConvertValue(object value)
        {
            // A direct cast: null passes through as null, and any non-null object that is not a
            // byte[] throws InvalidCastException.
            return (byte[])value;
        }

        #endregion
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public abstract class ListElementValue<T> : IElementValue where T : IElementValue
    {
        #region Events
        public event EventHandler<IUS.Common.Args.CollectionChangedArgs<T>> ListValueChanged;
        public event EventHandler ValueChanged;
        #endregion

        #region Properties
        private NotificationList<T> _listElementValues;
        [DataMember]
        public IEnumerable<T> Value
        {
            get
            {
                // ToList builds a new list on each read, so changing the returned list leaves the
                // stored items untouched.
                return this._listElementValues.ToList();
            }

            set
            {
                // The list built here gets the same callback, so ListValueChanged keeps firing
                // after Value is assigned (including on deserialization).
                this._listElementValues = new NotificationList<T>(value, this.CollectionChangedCallback);
            }
        }

        [DataMember]
        public ValueType ValueType { get; protected set; }
        #endregion

        #region Constructor

        protected ListElementValue(IEnumerable<T> value)
        {
            this._listElementValues = new NotificationList<T>(value, this.CollectionChangedCallback);
        }

        #endregion
        public abstract IElementValue Clone();
        #region Event handlers

        /// <summary>
        /// Passes the list's change arguments on unchanged, with this value as the sender.
        /// </summary>
        private void CollectionChangedCallback(object sender, IUS.Common.Args.CollectionChangedArgs<T> collectionChangedArgs)
        {
            if (this.ListValueChanged != null)
            {
                this.ListValueChanged(this, collectionChangedArgs);
            }
        }
        #endregion

        #region Public methods

        public object GetValue()
        {
            return this._listElementValues.ToList();
        }

        public void SetValue(object value)
        {
            // The list is cleared first. If the argument is not an IEnumerable<T>, the value ends
            // up empty.
            this._listElementValues.Clear();
            var valueAsList = value as IEnumerable<T>;

            if (valueAsList != null)
            {
                foreach (var val in valueAsList)
                {
                    this._listElementValues.Add(val);
                }
            }
        }

        public void AddValue(T value)
        {
            // Equal inner values count as duplicates. For example, adding a TextElementValue("A")
            // when one already holds "A" changes nothing.
            if (this._listElementValues.Any(v => Equals(v.GetValue(), value.GetValue())))
            {
                return;
            }

            this._listElementValues.Add(value);
        }

        public void RemoveValue(T value)
        {
            // Only the first item with an equal inner value is removed; null values compare
            // without throwing.
            var item = this._listElementValues.FirstOrDefault(v => Equals(v.GetValue(), value.GetValue()));
            if (item != null)
            {
                this._listElementValues.Remove(item);
            }
        }

        public void SetValueWithValueChanged(string value)
        {
        }
        #endregion
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class ImageListElementValue : ListElementValue<IImageElementValue>
    {
        #region Constructor

        public ImageListElementValue(IEnumerable<IImageElementValue> imageElementValues)
            : base(imageElementValues)
        {
            this.ValueType = ValueType.ImageList;
        }

        #endregion
        public override IElementValue Clone()
        {
            // The new list holds the same item objects as this one. The items themselves are not
            // cloned.
            return new ImageListElementValue(this.Value);
        }
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class StringListElementValue : ListElementValue<TextElementValue>
    {
        #region Constructor
        public StringListElementValue(IEnumerable<TextElementValue> textElementValues)
            : base(textElementValues)
        {
            this.ValueType = ValueType.StringList;
        }

        #endregion
        public override IElementValue Clone()
        {
            return new StringListElementValue(Value);
        }
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class CommentTextElementValue : TextElementValue
    {
        #region Properties
        [DataMember]
        public bool IsTitie { get; set; }
        #endregion

        #region Constructor

        public CommentTextElementValue(string value,bool isTitile)
            : base(value)
        {
            this.ValueType = ValueType.CommentString;
            IsTitie = isTitile;
        }

        #endregion

        public override IElementValue Clone()
        {
            // The clone keeps the title flag as well as the text.
            return new CommentTextElementValue(Value, IsTitie);
        }
    }

    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class ReportCommentsElementValue : ListElementValue<CommentTextElementValue>
    {
        #region Constructor
        public ReportCommentsElementValue(IEnumerable<CommentTextElementValue> textElementValues)
            : base(textElementValues)
        {
            this.ValueType = ValueType.CommentStringList;
        }
        #endregion

        public override IElementValue Clone()
        {
            return new ReportCommentsElementValue(Value);
        }
    }

    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class ImageInfo
    {
        #region Properties

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ExamDataId { get; set; }

        [DataMember]
        public Alsaren.IUS.Common.Interfaces.ImageType Type { get; set; }

        /// <summary>
        /// Excluded from data-contract serialization, so the image data must be supplied again
        /// after deserializing.
        /// </summary>
        [IgnoreDataMember]
        public IBuffer ImageBuffer { get; set; }

        [DataMember]
        public double PixelLength { get; set; }

        /// <summary>The image could not be downloaded (the client's report managers skip it).</summary>
        [IgnoreDataMember]
        public bool DownLoadFail { get; set; }

        #endregion
    }
}
