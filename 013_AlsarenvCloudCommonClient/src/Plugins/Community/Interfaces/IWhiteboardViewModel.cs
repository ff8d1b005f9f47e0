namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model WhiteboardViewModel.
    /// </summary>
    public interface IWhiteboardViewModel
    {
    }
}
