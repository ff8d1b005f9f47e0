/*
 * Parameters for sending a message: key, prefix, content and chat table id, with methods returning
 * the key or text prefixed.
 */
using Alsaren.IUS.Common.Utilities.Executors;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public interface IMessageContentParameter : IIdContext
    {
        string Key { get; }

        string SendMessagePrefix { get; }

        string Content { get; }

        string ChatTableId { get; }

        string AddKeyPrefix();

        string AddSendTextPrefix();
    }
}
