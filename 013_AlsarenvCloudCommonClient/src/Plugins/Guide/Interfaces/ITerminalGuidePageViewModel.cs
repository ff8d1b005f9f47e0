using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Guide.Interfaces
{
    /// <summary>
    /// Contract of the view model TerminalGuidePageViewModel.
    /// </summary>
    public interface ITerminalGuidePageViewModel : IPageViewModel
    {
    }
}
