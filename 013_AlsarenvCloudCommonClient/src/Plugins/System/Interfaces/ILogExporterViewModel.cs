namespace Alsaren.vCloud.Common.Client.Plugins.System.Interfaces
{
    /// <summary>
    /// Contract of the view model LogExporterViewModel.
    /// </summary>
    public interface ILogExporterViewModel
    {
    }
}
