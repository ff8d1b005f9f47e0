/*
 * Stores a typed value with its name and section, raising ValueChanged only when an assignment
 * differs from the current value by Equals. IsChanged compares Value with the snapshot taken by
 * ChangeInitialValue, so a caller takes the snapshot after loading and can then detect edits.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public abstract class ParameterBase<T> : IParameterBase, IParameter
    {
        private T _initialValue;
        private T _value;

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
        public bool IsChanged => !Equals(_initialValue, Value);

        public event EventHandler ValueChanged;

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ChangeInitialValue()
        {
            _initialValue = Value;

        }

        public void ChangeParameterValue(object value)
        {
            // Copies only from another ParameterBase of the same T, such as one IntParameter into
            // another; any other object or null does nothing.
            var re = value as ParameterBase<T>;
            if (re != null)
            {
                Value = re.Value;
            }
        }
    }
}
