/*
 * Empty view model deriving from ViewModel, with no state of its own.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class LiveAreaViewModel : ViewModel
    {

    }
}
