/*
 * Extends the remote command item with a user-entered text argument and a result field. The
 * command is enabled only while Value is non-empty, and running it sends Key together with Value
 * through the remote management manager. Each accepted change to Value signals the command to
 * re-check its enabled state, and that check also clears Result as a side effect.
 */
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SystemSettingExtendCommandParameterViewModel : SystemSettingCommandParameterViewModel
    {
        private string _value;
        private string _result;

        /// <summary>
        /// 获取附加说明
        /// </summary>
        public string AdditionalDescription { get; }

        /// <summary>
        /// 命令参数值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    // Text that Validator.IsChinese flags is dropped without notification, so the
                    // old Value stays; null and empty are always accepted, and they are what
                    // disable the command.
                    if (!string.IsNullOrEmpty(value) && Validator.IsChinese(value))
                    {
                        return;
                    }

                    _value = value;
                    // The command is signalled before the view is notified, so the enabled state
                    // follows the new text; clearing the box to "" makes OnCanExecute return
                    // false.
                    Command.OnCanExecuteChanged();
                    OnPropertyChanged(() => Value);
                }
            }
        }

        /// <summary>
        /// 命令执行返回结果
        /// </summary>
        public string Result
        {
            get { return _result; }
            set
            {
                if (_result != value)
                {
                    _result = value;
                    OnPropertyChanged(() => Result);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSettingExtendCommandParameterViewModel" /> class.
        /// </summary>
        /// <param name="extendCommandSettingInfo">扩展命令参数的模型</param>
        public SystemSettingExtendCommandParameterViewModel(ExtendCommandSettingInfo extendCommandSettingInfo)
            : base(extendCommandSettingInfo)
        {
            AdditionalDescription = extendCommandSettingInfo.AdditionalDescription;
        }

        /// <summary>
        /// 检查能否执行命令
        /// </summary>
        /// <param name="arg">检查参数</param>
        /// <returns>true/false</returns>
        protected override bool OnCanExecute(object arg)
        {
            // Because Result is cleared here, any re-check of the command, such as the one after a
            // Value edit, wipes the previous command's output.
            Result = string.Empty;
            if (string.IsNullOrEmpty(Value))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="obj">命令参数</param>
        protected override void OnCommandExecute(object obj)
        {
            var remoteMaintainManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            remoteMaintainManager.RaiseCommandExecute(new CommandExectuedArgs(Key, Value));
        }
    }
}
