/*
 * Holds a value-type parameter together with MinValue and MaxValue bounds, a name and a section.
 * Setting Value fires ValueChanged only on a real change, and IsChanged compares against the
 * snapshot that ChangeInitialValue takes; subclasses supply how another parameter is copied in.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public abstract class RangeParameterBase<T> :IParameter where T :struct
   {
        private T _value;
        private T _initialValue;

        public abstract void ChangeParameterValue(object value);

        public event EventHandler ValueChanged;

        [DataMember]
        public T MinValue { get; set; }

        [DataMember]
        public T MaxValue { get; set; }

        [DataMember]
        public T Value
        {
            get => _value;
            set
            {
                // Equals boxes both struct values and compares them, so assigning the same number
                // again raises no event.
                if (!Equals(_value, value))
                {
                    _value = value;

                    OnValueChanged();
                }
            }
        }

        public string Name { get; set; }
        public string Section { get; set; }
        public bool IsChanged => !Equals(_initialValue, Value);

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ChangeInitialValue()
        {
            _initialValue = Value;
        }
    }
}
