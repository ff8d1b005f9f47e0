namespace Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces
{
    /// <summary>
    /// Contract of the view model LiveViewModel.
    /// </summary>
    public interface ILiveViewModel
    {
    }
}
