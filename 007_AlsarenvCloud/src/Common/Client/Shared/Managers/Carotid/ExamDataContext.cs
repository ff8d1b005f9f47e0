/*
 * Carries one exam data and its surface and mdl file tokens to a download worker. Id copies the
 * exam data's id, or is null without one, and is the key used to find the worker.
 */
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid
{
    internal class ExamDataContext : IIdContext
    {
        public ExamData ExamData { get; }
        public string Id { get; }
        public string SurfaceToken { get; }
        public string MdlToken { get; }

        public ExamDataContext(ExamData examData, string surfaceToken, string mdlToken)
        {
            ExamData = examData;
            Id = examData?.Id;
            SurfaceToken = surfaceToken;
            MdlToken = mdlToken;
        }
    }
}
