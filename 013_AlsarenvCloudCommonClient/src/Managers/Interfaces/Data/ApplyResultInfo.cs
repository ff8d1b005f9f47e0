/*
 * Immutable pairing of a request id with the ApplyResult reached for it.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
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
