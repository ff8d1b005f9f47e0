namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces
{
    /// <summary>
    /// Contract of the view model ExportConsultationRecordViewModel.
    /// </summary>
    public interface IExportConsultationRecordViewModel
    {
    }
}
