/*
 * Results a message box can return; the explicit values keep each member's number fixed even if
 * members are reordered.
 */
namespace Alsaren.vCloud.Common.Client.Common.Enums
{
    public enum MessageBoxResult
    {
        Ok = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
