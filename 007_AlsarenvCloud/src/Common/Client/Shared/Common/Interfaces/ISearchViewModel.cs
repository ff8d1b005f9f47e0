/*
 * Gives access to a PrimarySearchBarViewModel instance.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface ISearchViewModel
    {
        Common.ViewModels.PrimarySearchBarViewModel SearchViewModel { get; }
      }
}
