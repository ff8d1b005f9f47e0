/*
 * Outcome values: Success, Failed and Error, with Success as the default zero value.
 */
namespace Alsaren.vCloud.Common.Client.Common.Enums
{
    public enum AcceptApplyEnum
    {
        Success,

        Failed,

        Error
    }
}
