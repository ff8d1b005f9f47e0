namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces
{
    /// <summary>
    /// Contract of the view model ImportTemplateViewModel.
    /// </summary>
    public interface IImportTemplateViewModel
    {
    }
}
