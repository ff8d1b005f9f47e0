/*
 * Wraps a terminal guide in a page view model. It builds a TerminalGuideViewModel over the given
 * config, and when that config raises OnFinished it asks for the page to close through
 * OnClosedRequest.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Guide;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Guide.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Guide.ViewModels
{
    public class TerminalGuidePageViewModel : BasePageViewModel, ITerminalGuidePageViewModel
    {
        public TerminalGuideViewModel TerminalGuideModel { get; }

        public TerminalGuidePageViewModel(TerminalGuideConfig guideConfig)
        {
            TerminalGuideModel = new TerminalGuideViewModel(guideConfig);
            guideConfig.OnFinished += OnGuideFinished;
        }

        private void OnGuideFinished(object sender, EventArgs e)
        {
            OnClosedRequest();
        }
    }
}
