/*
 * Abstract base for 3D download arguments that supplies the exam data id, fixed when the object is
 * constructed.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public abstract class Download3DArgsBase : ICarotid3DDownloadArgs
    {
        public string ExamDataId { get; }

        protected Download3DArgsBase(string examDataId)
        {
            ExamDataId = examDataId;
        }
    }
}
