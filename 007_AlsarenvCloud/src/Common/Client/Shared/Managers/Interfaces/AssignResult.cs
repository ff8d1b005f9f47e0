/*
 * Outcomes of an assign request: Success, a generic Fail, or a specific reason such as a timeout
 * or a duplicate name.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum AssignResult
    {
        Success,

        Fail,

        WrongPassword,

        TerminalExist,

        RequestTimeOut,

        DuplicatedOrganizationName,

        UploadCoverFail,

        ExccedMaxRegisterTerminalCount
    }
}
