/*
 * A parameter whose Value is meant to be picked from the Source list of choices, with the same
 * change tracking as ParameterBase. Setting Value raises ValueChanged only when the new value
 * differs from the current one by object Equals. ChangeInitialValue captures the baseline that
 * IsChanged compares against, and SavedValue marks the last saved point. Nothing here checks that
 * Value is one of the Source entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public abstract class EnumParameterBase <T>: IParameter
    {
        public event EventHandler ValueChanged;

        [DataMember]
        public IList<T> Source { get; set; }
        public T SavedValue { get; protected set; }

        private T _initialValue;
        public T InitialValue
        {
            get { return _initialValue; }
        }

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
                // The static Equals handles nulls, so setting null over null raises no event.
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
        /// Resets both the change baseline and the saved point to the current value, so IsChanged
        /// becomes false.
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
        public abstract void ChangeParameterValue(object value);
    }
}
