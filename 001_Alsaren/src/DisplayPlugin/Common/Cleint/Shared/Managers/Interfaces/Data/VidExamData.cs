/*
 * Immutable description of an exam item: its id, owning exam record id, whether it is a movie, and
 * a file token, all fixed at construction.
 */
namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data
{
    public class VidExamData
    {
        public string Id { get; }
        public string ExamRecordId { get; }
        public bool IsMovie { get; }
        public string FileToken { get; }

        public VidExamData(string id,string examRecordId, bool isMovie,string fileToken)
        {
            Id = id;
            ExamRecordId = examRecordId;
            IsMovie = isMovie;
            FileToken = fileToken;
        }
    }
}
