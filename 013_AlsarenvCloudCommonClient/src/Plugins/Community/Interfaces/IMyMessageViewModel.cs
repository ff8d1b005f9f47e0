namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model MyMessageBaseViewModel.
    /// </summary>
    public interface IMyMessageViewModel
    {
    }
}
