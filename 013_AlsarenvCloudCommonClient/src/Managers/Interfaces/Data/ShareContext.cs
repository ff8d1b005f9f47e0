/*
 * Immutable pairing of a shared target with its share message parameter. Both are passed to the
 * constructor and exposed through IShareContext.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ShareContext : IShareContext
    {
        public ShareContext(ISharedTarget sharedTarget, IShareMessageParameter shareMessageParameter)
        {
            SharedTarget = sharedTarget;
            ShareMessageParameter = shareMessageParameter;
        }

        public ISharedTarget SharedTarget { get; }

        public IShareMessageParameter ShareMessageParameter { get; }
    }
}
