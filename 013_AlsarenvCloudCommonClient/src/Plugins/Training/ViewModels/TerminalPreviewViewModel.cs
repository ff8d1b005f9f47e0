/*
 * Lets a caller switch the terminal live previewer on or off. Preview writes its flag straight to
 * the previewer's IsActive, with IsBusy true during the write and cleared in finally.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class TerminalPreviewViewModel : BaseLivePreviewOptionViewModel
    {
        public TerminalPreviewViewModel(StringParameter parameter,
            IVideoPreviewer terminalLivePreviewer) : base(parameter, terminalLivePreviewer)
        {
            Description = "ChangeTerminalDescription";
        }

        public void Preview(bool preview)
        {
            try
            {
                IsBusy = true;
                _videoPreviewer.IsActive = preview;
            }
            catch (Exception exception)
            {
                // A failure is logged with the requested state and not rethrown, so the caller
                // gets no sign that the switch failed.
                Logger.WriteLineError($"Preview Camera Error:{preview},{exception}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
