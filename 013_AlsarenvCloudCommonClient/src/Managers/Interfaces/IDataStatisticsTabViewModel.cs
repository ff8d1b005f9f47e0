namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract of the view model DataStatisticsTabViewModel.
    /// </summary>
    public interface IDataStatisticsTabViewModel
    {
    }
}
