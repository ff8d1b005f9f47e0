/*
 * The read-only fields of a chat message that refers to an exam record.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    interface IExamRecordMessageViewModel
    {
        string ExamRecordId { get; }

        string PatientName { get; }

        string OrganizationName { get; }

        string TerminalName { get; }
    }
}
