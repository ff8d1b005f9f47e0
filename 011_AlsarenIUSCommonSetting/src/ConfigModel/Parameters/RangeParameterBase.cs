/*
 * A numeric value with stored MinValue and MaxValue bounds and the same change tracking as
 * ParameterBase. Only Value, MinValue and MaxValue are data members. The setter raises
 * ValueChanged only on a real change, and IsChanged compares Value with the baseline set by
 * ChangeInitialValue. How a new value is taken from another parameter is left to each subclass.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public abstract class RangeParameterBase<T> : IParameter
        where T : struct
    {
        private T _value;
        private T _initialValue;

        public abstract void ChangeParameterValue(object value);

        public T SavedValue { get; protected set; }
        public event EventHandler ValueChanged;

        [DataMember]
        public T MinValue { get; set; }
        [DataMember]
        public T MaxValue { get; set; }
        public T InitialValue
        {
            get { return _initialValue; }
        }
        [DataMember]
        public T Value
        {
            get
            {
                return _value;
            }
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

        public bool IsChanged
        {
            get { return !Equals(_initialValue, Value); }
        }

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets both the IsChanged baseline and SavedValue; ChangeSavedValue below sets only
        /// SavedValue.
        /// </summary>
        public void ChangeInitialValue()
        {
            _initialValue = Value;
            SavedValue = Value;
        }

        public void ChangeSavedValue()
        {
            SavedValue = Value;
        }
    }
}
