/*
 * Base for choice parameters: Source holds the allowed values and Value the current choice. Change
 * tracking mirrors ParameterBase: SavedValue records the last loaded or saved value, and IsChanged
 * compares Value with the baseline set by ChangeInitialValue. Derived classes decide which
 * parameter type ChangeParameterValue accepts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [DataContract]
    public abstract class EnumParameterBase<T> : IParameter
    {
        #region Fields
        /// <summary>
        /// Stays default(T) until ChangeInitialValue runs, so before that IsChanged is true for any
        /// non-default Value.
        /// </summary>
        private T _initialValue;
        private T _value;
        #endregion

        #region Method Definitions
        /// <inheritdoc />
        public abstract void ChangeParameterValue(object value);
        #endregion Methods.

        #region Properties Definitions
        
        [DataMember]
        public IList<T> Source { get; set; }

        /// <summary>
        /// 文件里的值
        /// </summary>
        public T SavedValue { get; protected set; }
        /// <summary>
        ///  初始值
        /// </summary>
        public T InitialValue => _initialValue;
        [DataMember]
        /// <summary>
        ///  值
        /// </summary>
        public T Value
        {
            get => _value;
            set
            {
                // ValueChanged fires only when the value actually differs; the static Equals also
                // handles null.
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
        /// 章节名
        /// </summary>
        public string Section { get; set; }
        /// <summary>
        /// 是否修改
        /// </summary>
        public bool IsChanged => !Equals(_initialValue, Value);
        /// <summary>
        /// 值改变事件
        /// </summary>
        public event EventHandler ValueChanged;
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
        #endregion Methods.

    }
}
