/*
 * Extends the command row with a free-text Value that is sent as the command argument. Each
 * accepted edit re-queries the command, which is enabled only while Value is non-empty; Result is
 * a message property that this class only ever clears.
 */
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SystemSettingExtendCommandParameterViewModel : SystemSettingCommandParameterViewModel
    {
        private string _value;
        private string _result;

        public string AdditionalDescription { get; }

        public string Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    // Text flagged by Validator.IsChinese is dropped, leaving the old value and
                    // raising nothing; null or empty is still accepted.
                    if (!string.IsNullOrEmpty(value) && Validator.IsChinese(value))
                    {
                        return;
                    }

                    _value = value;
                    Command.OnCanExecuteChanged();
                    OnPropertyChanged(() => Value);
                }
            }
        }

        public string Result
        {
            get => _result;
            set
            {
                if (_result != value)
                {
                    _result = value;
                    OnPropertyChanged(() => Result);
                }
            }
        }

        public SystemSettingExtendCommandParameterViewModel(ExtendCommandSettingInfo extendCommandSettingInfo)
            : base(extendCommandSettingInfo)
        {
            AdditionalDescription = extendCommandSettingInfo.AdditionalDescription;
        }

        /// <summary>
        /// The base constructor builds Command from the virtual hooks, so this override is what the
        /// command calls.
        /// </summary>
        protected override bool OnCanExecute(object arg)
        {
            // Clears Result on every can-execute check, so any message set elsewhere is wiped by
            // the next edit.
            Result = string.Empty;
            if (string.IsNullOrEmpty(Value))
            {
                return false;
            }

            return true;
        }

        protected override void OnCommandExecute(object obj)
        {
            var remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            // Same event as the base, but the typed Value travels with the Key.
            remoteManagementManager.RaiseCommandExecute(new CommandExectuedArgs(Key, Value));
        }
    }
}
