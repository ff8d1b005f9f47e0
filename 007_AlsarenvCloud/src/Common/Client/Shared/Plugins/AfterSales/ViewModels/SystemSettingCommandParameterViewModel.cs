/*
 * Exposes a button command that, when run, asks the remote-management manager to raise a
 * command-executed event carrying this item's Key and an empty argument. The can-execute and
 * execute hooks are virtual so a subclass can gate the command on input and send a value.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SystemSettingCommandParameterViewModel : SystemSettingItemViewModel
    {
        public ButtonCommand Command { get; }

        public string CommandDescription { get; }

        public SystemSettingCommandParameterViewModel(CommandSettingInfo commandSettingInfo)
            : base(commandSettingInfo)
        {
            CommandDescription = commandSettingInfo.CommandDescription;
            Command = new ButtonCommand(OnCommandExecute, "", OnCanExecute);
        }

        /// <summary>
        /// The base command is always enabled.
        /// </summary>
        protected virtual bool OnCanExecute(Object arg)
        {
            return true;
        }

        protected virtual void OnCommandExecute(object obj)
        {
            // The manager is looked up on every run rather than kept in a field.
            var remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            remoteManagementManager.RaiseCommandExecute(new CommandExectuedArgs(Key, string.Empty));
        }
    }
}
