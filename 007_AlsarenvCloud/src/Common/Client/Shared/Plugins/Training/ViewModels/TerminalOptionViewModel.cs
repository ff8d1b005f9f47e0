/*
 * Drives the terminal option of a live preview. EnablePreview refreshes the account's terminals
 * and then switches the previewer on, but only while ChangeCommand is enabled. Finished reports
 * configuration completion to the teacher-live part of the training manager on a worker thread.
 * Both methods are async void, set IsBusy around their work, clear it in finally, and log
 * exceptions rather than rethrow them.
 */
using System;
using System.Threading.Tasks;

using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.All.Training;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class TerminalOptionViewModel: BaseLivePreviewOptionViewModel
    {
        public TerminalOptionViewModel(StringParameter parameter, TerminalLivePreviewer terminalLivePreviewer)
            : base(parameter, terminalLivePreviewer)
        {
            Description = "ChangeTerminalDescription";
        }

        public override async void EnablePreview()
        {
            try
            {
                IsBusy = true;
                if (ChangeCommand.IsEnabled)
                {
                    IAccountManager accountManager = AppManager.Instance.GetManager<IAccountManager>();
                    // The terminals are refreshed before the previewer is activated, so activation
                    // follows the refresh.
                    await accountManager.RefreshTerminalsAsync();
                    // IsActive is set on a worker thread instead of the caller's thread.
                    await Task.Run(() => { _videoPreviewer.IsActive = true; });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"{GetType()} EnablePreview ex: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async void Finished()
        {
            try
            {
                IsBusy = true;
                await Task.Run(() =>
                {
                    ITrainingManager trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
                    trainingManager.TeacherLive.ConfigFinished();
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"{GetType()} DisablePreview ex: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
