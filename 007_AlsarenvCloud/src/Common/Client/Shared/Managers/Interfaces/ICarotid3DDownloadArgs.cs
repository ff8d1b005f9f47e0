/*
 * Declares event data that exposes only a read-only ExamDataId string.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ICarotid3DDownloadArgs
    {
        string ExamDataId { get; }
    }
}
