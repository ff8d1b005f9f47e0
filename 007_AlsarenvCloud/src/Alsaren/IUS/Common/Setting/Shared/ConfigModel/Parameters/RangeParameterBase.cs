/*
 * Base for numeric parameters carrying MinValue and MaxValue bounds alongside Value. Value raises
 * ValueChanged only on a real change, and IsChanged compares Value with the baseline from
 * ChangeInitialValue. Subclasses define which parameter type ChangeParameterValue accepts.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [DataContract]
    public abstract class RangeParameterBase<T> : IParameter where T : struct
    {
        #region Fields
        private T _value;
        /// <summary>
        /// Stays default(T) until ChangeInitialValue runs, and IsChanged is measured against it.
        /// </summary>
        private T _initialValue;
        #endregion
        #region Properties.

        public T SavedValue { get; protected set; }
        public event EventHandler ValueChanged;
        
        /// <summary>
        /// The Value setter does not compare the new value against MinValue or MaxValue.
        /// </summary>
        [DataMember]
        /// <summary>
        /// 最小值.
        /// </summary>
        public T MinValue { get; set; }
        [DataMember]
        /// <summary>
        /// 最大值.
        /// </summary>
        public T MaxValue { get; set; }
        
        /// <summary>
        /// 初始值.
        /// </summary>
        public T InitialValue => _initialValue;
        [DataMember]
        /// <summary>
        /// 值.
        /// </summary>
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
        /// <summary>
        /// 参数名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 项目名
        /// </summary>
        public string Section { get; set; }
        /// <summary>
        /// 是否有更改过
        /// </summary>
        public bool IsChanged => !Equals(_initialValue, Value);
        #endregion Properties.
        #region Method Definitions

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        public void ChangeInitialValue()
        {
            // Makes the current Value both the baseline and the saved value, so IsChanged becomes
            // false.
            _initialValue = Value;
            SavedValue = Value;
        }
        /// <inheritdoc />
        public void ChangeSavedValue()
        {
            SavedValue = Value;
        }


        /// <inheritdoc />
        public abstract void ChangeParameterValue(object value);
        #endregion Methods.
    }
}
