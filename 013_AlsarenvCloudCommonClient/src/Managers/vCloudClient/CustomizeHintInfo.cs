/*
 * Holds a hint message paired with a ClientTipTypes value, both set by the constructor and
 * publicly settable afterwards.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class CustomizeHintInfo
    {
        public string HintMessage { get; set; }
        public ClientTipTypes ClientTipTypes { get; set; }

        public CustomizeHintInfo(string hintMessage, ClientTipTypes clientTipTypes)
        {
            HintMessage = hintMessage;
            ClientTipTypes = clientTipTypes;
        }
    }
}
