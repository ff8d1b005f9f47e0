/*
 * Buttons a message box can show; the uppercase members are aliases for the same values.
 */
namespace Alsaren.IUS.Common.Client.Enums
{
    public enum MessageBoxButtonEnum : int
    {
        Ok = 0,
        YesNo = 1,
        OkCancel = 2,
        YesNoMinimized = 3,
        OK = Ok,
        OKCancel = OkCancel,
        OK_CANCEL = OkCancel
    }
}
