/*
 * Internal subtype of ClientModel that declares no members of its own.
 */
using Alsaren.vCloud.Common.Client.Common.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    class ReportUploadInfo:ClientModel
    {
    }
}
