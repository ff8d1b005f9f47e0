/*
 * Edits one string-type system setting. Each accepted Value change is copied straight into the
 * held StringParameterInfo and then checked by IsValid, with ErrorResult carrying any message for
 * the view. Update swaps in a new model and pushes its value through the same setter.
 * GetModifiedSettingInfo returns the model that the edits were written into.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SystemSettingStringParameterViewModel : SystemSettingItemViewModel
    {
        private StringParameterInfo _stringParameterInfo;
        private string _value;

        /// <summary>
        /// 获取或设置当前的值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    // ErrorResult is reset before IsValid runs, so any message left afterwards
                    // belongs to the current value rather than an earlier one.
                    ErrorResult = string.Empty;
                    _value = value;
                    _stringParameterInfo.Value = value;
                    IsValid();
                    OnPropertyChanged(() => Value);
                }
            }
        }

        /// <summary>
        /// 获取或设置输入无效是的错误信息
        /// </summary>
        private string _errorResult;

        public string ErrorResult
        {
            get { return _errorResult; }
            set
            {
                if (_errorResult != value)
                {
                    _errorResult = value;
                    OnPropertyChanged(() => ErrorResult);
                }
            }
        }

        /// <summary>
        /// 获取或设置字符串参数的最大值
        /// </summary>
        private int _maxLength;

        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                if (_maxLength != value)
                {
                    _maxLength = value;
                    OnPropertyChanged(() => MaxLength);
                }
            }
        }

        /// <summary>
        /// 初始化类型<see cref="SystemSettingStringParameterViewModel"/> class.
        /// </summary>
        /// <param name="stringParameterInfo">字符串参数模型</param>
        public SystemSettingStringParameterViewModel(StringParameterInfo stringParameterInfo)
            : base(stringParameterInfo)
        {
            _stringParameterInfo = stringParameterInfo;
            // The field is set directly, so the initial value is neither written back to the model
            // nor passed through IsValid.
            _value = stringParameterInfo.Value;
            // MaxLength starts at 50 and is only published to the view; the Value setter does not
            // check it.
            MaxLength = 50;
        }

        /// <summary>
        /// 设置新的系统参数
        /// </summary>
        /// <param name="nameItemSettingInfo">系统参数</param>
        public override void Update(NameItemSettingInfo nameItemSettingInfo)
        {
            var newSetting = nameItemSettingInfo as StringParameterInfo;
            if (newSetting != null)
            {
                _stringParameterInfo = newSetting;
                // If the new model's value equals the current one, the setter returns early, so
                // neither IsValid nor the change notification runs.
                Value = newSetting.Value;
            }
        }

        /// <summary>
        /// 获取已修改的系统参数模型
        /// </summary>
        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            return _stringParameterInfo;
        }
    }
}
