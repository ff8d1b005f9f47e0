/*
 * An internal client model with no members of its own.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    class ReportUploadInfo : ClientModel
    {
    }
}
