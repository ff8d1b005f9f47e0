namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Contract of the view model OtherVideoMessageViewModel.
    /// </summary>
    public interface IVideoMessageViewModel
    {
    }
}
