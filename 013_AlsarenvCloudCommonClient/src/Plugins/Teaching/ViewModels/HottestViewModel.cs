/*
 * A tab view model whose only behaviour is storing the video sort order passed to its constructor
 * in CurrentStandardizedVideoSortType.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class HottestViewModel : AbstractTeachingTabItemViewModel
    {
        #region Constructors
        public HottestViewModel(StandardizedVideoSortType standardizedVideoSortType) : base(string.Empty)
        {
            CurrentStandardizedVideoSortType = standardizedVideoSortType;
        }
        #endregion
    }
}
