/*
 * Binds one choice-type system setting to a selection control. An integer index is kept in step
 * with the string Value of the underlying ChoiceParameterInfo. The constructor and Update parse
 * that string into the index, and SelectedIndex writes the index back as text.
 * GetModifiedSettingInfo therefore returns the same model object that the user's edits were
 * written into.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// 待选参数的模型
    /// </summary>
    public class SystemSettingChoiceParameterViewModel : SystemSettingItemViewModel
    {
        private ChoiceParameterInfo _choiceParameterInfo;
        private int _selectedIndex;

        /// <summary>
        /// 获取或设置所选项
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // Only a real change touches the model; choosing index 2 stores "2" in Value and
                // raises one notification.
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    _choiceParameterInfo.Value = _selectedIndex.ToString();
                    OnPropertyChanged(() => SelectedIndex);
                }
            }
        }

        /// <summary>
        /// 获取待选项
        /// </summary>
        public IEnumerable<string> Items { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSettingChoiceParameterViewModel" /> class.
        /// </summary>
        /// <param name="choiceParameterInfo">选择性参数的模型</param>
        public SystemSettingChoiceParameterViewModel(ChoiceParameterInfo choiceParameterInfo)
            : base(choiceParameterInfo)
        {
            _choiceParameterInfo = choiceParameterInfo;
            // A Value that does not parse leaves the index at 0, because TryParse sets its out
            // argument to 0 on failure; "3" gives 3 and "abc" gives 0.
            int.TryParse(choiceParameterInfo.Value, out _selectedIndex);
            Items = choiceParameterInfo.Items;
        }

        /// <summary>
        /// 设置新的系统参数ViewModel
        /// </summary>
        /// <param name="nameItemSettingInfo">系统参数模型</param>
        public override void Update(NameItemSettingInfo nameItemSettingInfo)
        {
            var newSetting = nameItemSettingInfo as ChoiceParameterInfo;
            if (newSetting != null)
            {
                _choiceParameterInfo = newSetting;
                // Parsing straight into the field skips the setter, so the new model's Value is
                // not rewritten; the explicit notification that follows refreshes the view.
                int.TryParse(newSetting.Value, out _selectedIndex);
                OnPropertyChanged(() => SelectedIndex);
            }
        }

        /// <summary>
        /// 获取已修改的系统参数模型
        /// </summary>
        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            return _choiceParameterInfo;
        }
    }
}
