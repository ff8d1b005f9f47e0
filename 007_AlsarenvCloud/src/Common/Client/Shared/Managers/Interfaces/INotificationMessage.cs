/*
 * Pairs a LocalMessage with its chat table's name, visible only inside this assembly.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface INotificationMessage
    {
        LocalMessage LocalMessage { get; }

        string ChatTableName { get; }
    }
}
