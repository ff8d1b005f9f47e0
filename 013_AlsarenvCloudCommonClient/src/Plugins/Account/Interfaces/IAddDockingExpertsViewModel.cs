namespace Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces
{
    /// <summary>
    /// Contract of the view model AddDockingExpertsViewModel.
    /// </summary>
    public interface IAddDockingExpertsViewModel
    {
    }
}
