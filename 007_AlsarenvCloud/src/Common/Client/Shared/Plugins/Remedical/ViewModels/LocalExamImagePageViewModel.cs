/*
 * Carries the raw bytes of one local exam image to the page that displays it; the bytes are fixed
 * at construction.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class LocalExamImagePageViewModel : BasePageViewModel, ILocalExamImagePageViewModel
    {
        public byte[] ImageBytes { get; }

        public LocalExamImagePageViewModel(byte[] imageBytes)
        {
            ImageBytes = imageBytes;
        }
    }
}
