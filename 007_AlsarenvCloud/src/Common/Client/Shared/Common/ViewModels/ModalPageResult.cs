/*
 * How a modal page finished, with Idle as the default zero value.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.ViewModels
{
    public enum ModalPageResult
    {
        Idle,
        Close,
        Login,
        Submit
    }
}
