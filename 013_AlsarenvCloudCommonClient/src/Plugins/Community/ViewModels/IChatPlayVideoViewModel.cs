namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// Contract of the view model ChatPlayVideoViewModel.
    /// </summary>
    public interface IChatPlayVideoViewModel
    {
    }
}
