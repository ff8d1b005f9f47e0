/*
 * A typed parameter value with change tracking. The Value setter stores a new value and raises
 * ValueChanged only when it differs from the old one by object Equals. ChangeInitialValue sets the
 * baseline that IsChanged compares against and also the saved point, while ChangeSavedValue moves
 * only the saved point. ChangeParameterValue copies the value from another parameter of the same
 * ParameterBase<T> type, so an IntParameter accepts a value from another IntParameter but not from
 * a LongParameter.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public abstract class ParameterBase<T>  : IParameterBase
    {
        public event EventHandler ValueChanged;

        public T SavedValue { get; private set; }
        
        private T _value;
        [DataMember]
        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Value types are boxed for this comparison, so 5 replacing 5 raises no event.
                if (!Equals(_value, value))
                {
                    _value = value;
                    OnValueChanged();
                }
            }
        }

        public string Name { get; set; }
        public string Section { get; set; }
        
        private T _initialValue;
        public bool IsChanged
        {
            // Before ChangeInitialValue is first called the baseline is default(T), so for an int
            // parameter holding 3, IsChanged is true.
            get { return !Equals(_initialValue, Value);}
        }

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ChangeInitialValue()
        {
            _initialValue = Value;
            SavedValue = Value;
        }

        /// <summary>
        /// Unlike ChangeInitialValue, this leaves the IsChanged baseline where it was.
        /// </summary>
        public void ChangeSavedValue()
        {
            SavedValue = Value;
        }

        public void ChangeParameterValue(object value)
        {
            var param = value as ParameterBase<T>;
            if (param != null)
            {
                // Goes through the setter, so ValueChanged fires only if the copied value differs;
                // SavedValue is updated either way.
                Value = param.Value;
                SavedValue = Value;
            }
        }
    }
}
