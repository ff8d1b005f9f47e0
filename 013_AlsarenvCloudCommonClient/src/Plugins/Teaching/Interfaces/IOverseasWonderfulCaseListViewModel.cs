namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces
{
    /// <summary>
    /// Contract of the view model OverseasWonderfulCaseListViewModel.
    /// </summary>
    public interface IOverseasWonderfulCaseListViewModel
    {
    }
}
