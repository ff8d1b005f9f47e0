/*
 * Holds a parameter value picked from the Source list and raises ValueChanged only when an
 * assignment differs from the current value. IsChanged compares Value with the snapshot taken by
 * ChangeInitialValue, and subclasses decide how another parameter object is copied in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public abstract class EnumParameterBase<T> : IParameter
    {
        private T _initialValue;
        private T _value;

        [DataMember]
        public IList<T> Source { get; set; }

        [DataMember]
        public T Value
        {
            get => _value;
            set
            {
                if (!Equals(_value, value))
                {
                    _value = value;
                    OnValueChanged();
                }
            }
        }

        public string Name { get; set; }
        public string Section { get; set; }

        /// <summary>
        /// Until ChangeInitialValue is first called the snapshot is default(T), so any non-default
        /// Value counts as changed.
        /// </summary>
        public bool IsChanged => !Equals(_initialValue, Value);

        public event EventHandler ValueChanged;

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public abstract void ChangeParameterValue(object value);

        public void ChangeInitialValue()
        {
            _initialValue = Value;
        }
    }

}
