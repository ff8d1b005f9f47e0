/*
 * Pairs a share target with the message parameters that describe what is shared; both are
 * read-only.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public interface IShareContext
    {
        ISharedTarget SharedTarget { get; }
        IShareMessageParameter ShareMessageParameter { get; }
    }
}
