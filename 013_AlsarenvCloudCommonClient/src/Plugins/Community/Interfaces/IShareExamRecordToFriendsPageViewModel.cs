using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model ShareExamRecordToFriendsPageViewModel.
    /// </summary>
    public interface IShareExamRecordToFriendsPageViewModel : IPageViewModel
    {
    }
}
