/*
 * Describes a stored exam image: its id, its exam record id, its raw bytes and its file extension.
 * ExamRecordId has no setter.
 */
namespace DisplayPlugin.Managers.Interfaces.Data
{
    /// <summary>
    /// 在DisplayerPlugin時使用的本地Exam Image存儲
    /// </summary>
    public interface IDisplayPluginExamImage
    {
        string Id { get; set; }

        string ExamRecordId { get; }

        byte[] ImageBytes { get; set; }

        string FileExtension { get; set; }
    }
}
