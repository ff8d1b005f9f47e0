/*
 * Exam image record: its id, owning exam record id, raw bytes and file extension.
 */
namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data
{
    public interface IDisplayPluginExamImage
    {
        string Id { get; set; }
        string ExamRecordId { get; }
        byte[] ImageBytes { get; set; }
        string FileExtension { get; set; }
    }
}
