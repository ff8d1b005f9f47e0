/*
 * Lets a view model expose a get-only PrimarySearchBarViewModel.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ISearchViewModel
    {
        PrimarySearchBarViewModel SearchViewModel { get; }
    }
}
