/*
 * Drives a terminal live-preview option in the training plugin. EnablePreview refreshes the
 * account manager's terminal list and then turns on the shared video previewer. Finished tells the
 * training manager's teacher live session that configuration is done. Both methods set IsBusy for
 * their whole run and clear it in finally, so it resets even when a call throws. Exceptions are
 * logged, not rethrown.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class TerminalOptionViewModel : BaseLivePreviewOptionViewModel
    {
        /// <summary>
        /// Passes the parameter, previewer and small-class flag unchanged to the base class;
        /// isSmallClass defaults to false.
        /// </summary>
        public TerminalOptionViewModel(StringParameter parameter,
            IVideoPreviewer terminalLivePreviewer, bool isSmallClass = false) : base(parameter, terminalLivePreviewer,
            isSmallClass)
        {
            Description = "ChangeTerminalDescription";
        }

        public override async void EnablePreview()
        {
            try
            {
                IsBusy = true;
                Logger.WriteLineInfo($"{GetType()} EnablePreview Start");
                // When the change command is disabled, the method only toggles IsBusy and writes
                // its start and end log lines.
                if (ChangeCommand.IsEnabled)
                {
                    var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                    // Awaiting the refresh first means the previewer is turned on only after the
                    // terminal list has been reloaded.
                    await accountManager.RefreshTerminalsAsync(string.Empty, false);
                    await Task.Run(() => { _videoPreviewer.IsActive = true; });
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"{GetType()} EnablePreview ex: {exception}");
            }
            finally
            {
                IsBusy = false;
                Logger.WriteLineInfo($"{GetType()} EnablePreview End");
            }
        }

        public async void Finished()
        {
            try
            {
                IsBusy = true;
                
                // The training manager lookup and ConfigFinished run on a worker thread, and
                // IsBusy stays true until they return.
                await Task.Run(() =>
                {
                    var manager = AppManager.Instance.GetManager<ITrainingManager>();
                    manager.TeacherLive.ConfigFinished();
                });
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"{GetType()} DisablePreview ex: {exception}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
