/*
 * Exposes a parameterless remote system command as a button. Running it looks up the remote
 * management manager and raises a command-executed event carrying this item's Key and an empty
 * argument. Subclasses change that argument and the enabled rule by overriding the two protected
 * virtual methods that the constructor wires into the ButtonCommand.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SystemSettingCommandParameterViewModel : SystemSettingItemViewModel
    {
        /// <summary>
        /// 获取执行命令
        /// </summary>
        public ButtonCommand Command { get; }

        /// <summary>
        /// 获取命令说明
        /// </summary>
        public string CommandDescription { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSettingCommandParameterViewModel" /> class.
        /// </summary>
        /// <param name="commandSettingInfo">系统命令的模型</param>
        public SystemSettingCommandParameterViewModel(CommandSettingInfo commandSettingInfo)
            : base(commandSettingInfo)
        {
            CommandDescription = commandSettingInfo.CommandDescription;
            Command = new ButtonCommand(OnCommandExecute, string.Empty, OnCanExecute);
        }

        /// <summary>
        /// 判断能否执行命令的方法
        /// </summary>
        /// <param name="arg">参数</param>
        /// <returns>true/false</returns>
        protected virtual bool OnCanExecute(object arg)
        {
            // The base command is never disabled; SystemSettingExtendCommandParameterViewModel
            // overrides this to require input.
            return true;
        }

        /// <summary>
        /// 执行远程系统命令的方法
        /// </summary>
        /// <param name="obj">命令参数</param>
        protected virtual void OnCommandExecute(object obj)
        {
            var remoteMaintainManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            // Key comes from the base item view model; the empty string fills the argument slot
            // that the extended command fills with its Value.
            remoteMaintainManager.RaiseCommandExecute(new CommandExectuedArgs(Key, string.Empty));
        }
    }
}
