/*
 * Empty view model; it adds nothing to the ViewModel base.
 */
using Alsaren.IUS.Common.Client.ViewModels;


namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ScoreDetailViewModel : ViewModel
    {
    }
}
