namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Page
{
    /// <summary>
    /// Contract of the view model AutomaticLoginVerificationViewModel.
    /// </summary>
    public interface IAutomaticLoginVerificationViewModel
    {
    }
}
