/*
 * Modal page model that carries only the service agreement URL it was created with, exposed
 * read-only as Url.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class TrainingServiceAgreementViewModel : ModalPageViewModel, ITrainingServiceAgreementViewModel
    {
        public string Url { get; }

        public TrainingServiceAgreementViewModel(string url)
        {
            Url = url;
        }
    }
}
