/*
 * Results a message box can return; None is zero, and the uppercase names alias Ok and Yes.
 */
namespace Alsaren.IUS.Common.Client.Enums
{
    public enum MessageBoxResult : int
    {
        Ok = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
        Minimized = 8,
        None = 0,
        OK = Ok,
        YES = Yes,
        YesButton = Yes
    }
}
