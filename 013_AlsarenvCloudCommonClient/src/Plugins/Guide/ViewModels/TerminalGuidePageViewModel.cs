/*
 * The page hosting the terminal guide. It builds the guide view model from the given config and
 * asks to be closed once that config raises OnFinished.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Guide;
using Alsaren.vCloud.Common.Client.Plugins.Guide.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Guide.ViewModels
{
    public class TerminalGuidePageViewModel : BasePageViewModel, ITerminalGuidePageViewModel
    {
        public TerminalGuideViewModel TerminalGuideModel { get; }
        public TerminalGuidePageViewModel(TerminalGuideConfig guideConfig)
        {
            TerminalGuideModel=new TerminalGuideViewModel(guideConfig);
            // The inner guide view model subscribes to the same event, so both react when the
            // guide ends.
            guideConfig.OnFinished += OnGuideFinished;
        }

        private void OnGuideFinished(object sender, EventArgs e)
        {
            OnClosedRequest();
        }
    }
}
