/*
 * Pairs a request id with its result; both are fixed at construction and cannot change afterwards.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// Describes the apply result.
    /// </summary>
    public class ApplyResultInfo
    {
        public string ApplyId { get; }

        public ApplyResult Result { get; }

        public ApplyResultInfo(string applyId, ApplyResult result)
        {
            ApplyId = applyId;
            Result = result;
        }
    }
}
