/*
 * Page view model with two button commands that run network repair shell commands through the
 * system manager. Each command runs on a thread-pool task while IsBusy is true. Results reach the
 * user as hint messages through the UI manager: non-blank command output counts as success, blank
 * output as failure, and an exception is logged and reported as failure. The winsock reset also
 * needs the GetIsAdministrator delegate to be assigned by the host and to return true.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class FixNetworkPageViewModel : BasePageViewModel, IFixNetworkPageViewModel,IPageViewModel
    {
        private ISystemManager _systemManager;

        private IUIManager _uiManager;

        /// <summary>
        /// Backing field for IsBusy. It is true from the start of a command until that command's
        /// finally block runs.
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Gets or sets flushdns command
        /// </summary>
        public Command FlushdnsCommand
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets resetWinsock command
        /// </summary>
        public Command ResetWinsockCommand
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets is busy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }
            set
            {
                if (this._isBusy != value)
                {
                    this._isBusy = value;
                    this.OnPropertyChanged(() => this.IsBusy);
                }
            }
        }

        /// <summary>
        /// Gets or sets a function which when called returns whether the application is run as administrator
        /// </summary>
        public Func<bool> GetIsAdministrator
        {
            // If this is left unset, the winsock reset is refused with the administrator hint,
            // because the null result is treated like false.
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixNetworkPageViewModel"/> class.
        /// </summary>
        public FixNetworkPageViewModel()
        {
            this.FlushdnsCommand = new ButtonCommand(this.OnFlushdns, "Flushdns");

            this.ResetWinsockCommand = new ButtonCommand(this.OnResetWinsock, "ResetWinsock");

            // Both managers are resolved once here and shared by the two command handlers.
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        /// <summary>
        /// On reset winsock method
        /// </summary>
        /// <param name="obj">the click button cmd</param>
        private async void OnResetWinsock(object obj)
        {
            try
            {                
                // IsBusy is set before the await and cleared in finally, so it returns to false
                // whether the task completes, returns early or throws.
                this.IsBusy = true;
              
                 // The delegate, the command and the hint calls run on a thread-pool thread.
                 // Exceptions from them surface at the await and reach the catch below, which
                 // keeps them inside this async void method.
                 await Task.Run(() =>
                {
                    // This is a nullable bool, and it is null when no delegate is assigned.
                    var isAdministrator = this.GetIsAdministrator?.Invoke();

                    // Both a null result and false stop here, before any command runs.
                    if(isAdministrator == null || !isAdministrator.Value)
                    {
                        this._uiManager.ShowHintMessage("AdministratorRun");

                        return;
                       
                    }

                    var cmd = "netsh winsock reset";

                    var result = _systemManager.DoCmd(cmd);

                    // Success is judged only by whether DoCmd returned non-whitespace text. For
                    // example, null, "" or "  " all show OperationFailed.
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        this._uiManager.ShowHintMessage("ResetNetworkSucceed");
                    }
                    else
                    {
                        this._uiManager.ShowHintMessage("OperationFailed");
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"fixd network failed ex{ex}");
                // This uses the same message key as the blank-output branch, so the user cannot
                // tell the two failures apart.
                this._uiManager.ShowHintMessage("OperationFailed");
            }
            finally
            {
                this.IsBusy = false;
            }
        }        

        /// <summary>
        /// On flushdns method
        /// </summary>
        /// <param name="obj">the click button cmd</param>
        private async void OnFlushdns(object obj)
        {
            try
            {
                this.IsBusy = true;

                // Unlike the winsock reset, this command runs without any administrator check.
                await Task.Run(() =>
                {
                    var cmd = "ipconfig /flushdns";

                    var result = _systemManager.DoCmd(cmd);

                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        // The success key here is OperationSucceed, while the reset uses
                        // ResetNetworkSucceed.
                        this._uiManager.ShowHintMessage("OperationSucceed");
                    }
                    else
                    {
                        this._uiManager.ShowHintMessage("OperationFailed");
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"fixd network failed ex{ex}");
                this._uiManager.ShowHintMessage("OperationFailed");
            }
            finally
            {
                 this.IsBusy = false;
            }
        }
    }
}
