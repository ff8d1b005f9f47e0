/*
 * Modal page view model that carries the video token it was created with; the token stays settable
 * through its public setter.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatPlayVideoViewModel : ModalPageViewModel, IChatPlayVideoViewModel
    {
        public string VideoToken { get; set; }

        public ChatPlayVideoViewModel(string videoToken)
        {
            VideoToken = videoToken;
        }
    }
}
