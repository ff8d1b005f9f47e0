/*
 * User roles in remote diagnosis; Doctor is the zero default.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public enum Role
    {
        Doctor,

        Expert,

        Admin,

        ReportEditor
    }
}
