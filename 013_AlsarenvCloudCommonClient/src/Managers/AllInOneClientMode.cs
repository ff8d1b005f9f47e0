/*
 * Enumerates three client modes: Local (0, the default), Remote and Enterprise.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers
{
    public enum AllInOneClientMode
    {
        Local,
        Remote,
        Enterprise,
    }
}
