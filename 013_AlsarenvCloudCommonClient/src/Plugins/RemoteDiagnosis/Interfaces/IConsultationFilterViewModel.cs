namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces
{
    /// <summary>
    /// Contract of the view model ConsultationFilterViewModel.
    /// </summary>
    public interface IConsultationFilterViewModel
    {
    }
}
