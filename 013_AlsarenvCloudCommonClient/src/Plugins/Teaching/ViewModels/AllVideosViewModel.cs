/*
 * Lists videos for one sort type fixed at construction, relying entirely on the paging and
 * rendering of AbstractTeachingTabItemViewModel.
 */
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class AllVideosViewModel : AbstractTeachingTabItemViewModel
    {
        public AllVideosViewModel(StandardizedVideoSortType standardizedVideoSortType) : base(string.Empty)
        {
            // Only InstructorStandardized and Hottest make the base fetch return videos.
            CurrentStandardizedVideoSortType = standardizedVideoSortType;
        }
    }
}
