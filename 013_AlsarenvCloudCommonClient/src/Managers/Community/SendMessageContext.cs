/*
 * Immutable pair of the content parameter to send and the local message it belongs to, both set
 * once in the constructor.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    internal class SendMessageContext
    {
        public SendMessageContext(IMessageContentParameter parameter, LocalMessage message)
        {
            Parameter = parameter;
            Message = message;
        }

        public IMessageContentParameter Parameter { get; }
        public LocalMessage Message { get; }
    }
}
