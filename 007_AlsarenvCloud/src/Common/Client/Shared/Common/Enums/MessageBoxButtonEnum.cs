/*
 * Button sets a message box can offer: Ok alone, Yes/No, or Ok/Cancel.
 */
namespace Alsaren.vCloud.Common.Client.Common.Enums
{
    public enum MessageBoxButtonEnum
    {
        Ok,
        YesNo,
        OkCancel
    }
}
