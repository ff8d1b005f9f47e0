/*
 * Outcomes a modal page can report; Idle is zero, so it is the enum's default value.
 */
namespace Alsaren.IUS.Common.Client.ViewModels
{
    public enum ModalPageResult : int
    {
        Idle = 0,
        Close = 1,
        Login = 2,
        Submit = 3,
        UnSave = 4,
        Success = 5,
        Finished = 6,
        Custom = 7
    }
}
