/*
 * Base for plain typed parameters. Value raises ValueChanged only when the new value differs, and
 * SavedValue records the last loaded or saved value. IsChanged compares Value with the baseline
 * set by ChangeInitialValue.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [DataContract]
    public abstract class ParameterBase<T> : IParameterBase, IParameter
    {
        #region Fields
        /// <summary>
        /// Stays default(T) until ChangeInitialValue runs. For example, an IntParameter given Value
        /// 5 reports IsChanged true until then.
        /// </summary>
        private T _initialValue;
        private T _value;
        #endregion
        #region Properties.

        /// <summary>
        ///     文件里的值
        /// </summary>
        public T SavedValue { get; private set; }

        [DataMember]
        /// <summary>
        ///     值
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
        ///     章节名
        /// </summary>
        public string Section { get; set; }
        /// <summary>
        /// 是否修改
        /// </summary>
        public bool IsChanged => !Equals(_initialValue, Value);
        /// <summary>
        /// 当值改变时
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion Properties.

        public void ChangeInitialValue()
        {
            _initialValue = Value;
            SavedValue = Value;
        }

        public void ChangeSavedValue()
        {
            SavedValue = Value;
        }

        public void ChangeParameterValue(object value)
        {
            // Only a ParameterBase with the same T is accepted, and anything else is silently
            // ignored. Value goes through its setter, so ValueChanged may fire.
            if (value is ParameterBase<T> cmp)
            {
                Value = cmp.Value;
                SavedValue = Value;
            }
        }

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
