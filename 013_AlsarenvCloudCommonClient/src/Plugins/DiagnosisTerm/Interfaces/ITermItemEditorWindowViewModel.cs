using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface ITermItemEditorWindowViewModel : IPageViewModel
    {
    }
}
