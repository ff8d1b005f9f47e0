/*
 * Plain view model offering flush-DNS and winsock-reset commands. Each runs a shell command
 * through the system manager on a background task and reports the outcome with UI manager hint
 * messages. While a command runs, IsBusy stays true. Output that is not blank means success, blank
 * output means failure, and a thrown exception is logged and shown as a failure. The reset runs
 * only when the host-assigned GetIsAdministrator delegate exists and returns true.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class FixNetworkViewModel : ViewModel
    {
        private ISystemManager _systemManager;

        private IUIManager _uiManager;

        /// <summary>
        /// This stores IsBusy; it is raised at the start of each handler and lowered in its finally
        /// block.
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
            // An unassigned delegate counts as not administrator, so the reset then only shows the
            // AdministratorRun hint.
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixNetworkViewModel"/> class.
        /// </summary>
        public FixNetworkViewModel()
        {
            this.FlushdnsCommand = new ButtonCommand(this.OnFlushdns, "Flushdns");

            this.ResetWinsockCommand = new ButtonCommand(this.OnResetWinsock, "ResetWinsock");

            // The managers are looked up once at construction and reused by both handlers.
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
                // Setting the flag before awaiting and clearing it in finally guarantees it drops
                // back to false on every exit path.
                this.IsBusy = true;
              
                 // The work runs on the thread pool. Any exception inside it is rethrown at this
                 // await and handled by the catch, so nothing escapes the async void handler.
                 await Task.Run(() =>
                {
                    var isAdministrator = this.GetIsAdministrator?.Invoke();

                    // If the delegate is missing (null) or returns false, the method returns
                    // without running netsh.
                    if(isAdministrator == null || !isAdministrator.Value)
                    {
                        this._uiManager.ShowHintMessage("AdministratorRun");

                        return;
                       
                    }

                    var cmd = "netsh winsock reset";

                    var result = _systemManager.DoCmd(cmd);

                    // Only the presence of non-whitespace output decides the message. An empty or
                    // null string from DoCmd is reported as OperationFailed.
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
                // An exception shows the same OperationFailed hint as blank output, after the
                // error is logged.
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

                // No administrator check is made for the DNS flush.
                await Task.Run(() =>
                {
                    var cmd = "ipconfig /flushdns";

                    var result = _systemManager.DoCmd(cmd);

                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        // This reports OperationSucceed rather than the reset's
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
