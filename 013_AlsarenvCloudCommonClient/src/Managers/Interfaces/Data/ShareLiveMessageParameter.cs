/*
 * Share message for a live terminal. It fixes ShareType.Live in the base and stores the terminal
 * id and the terminal display name.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ShareLiveMessageParameter : ShareMessageParameter
    {
        public string TerminalId { get; }
        public string TerminalDisplayName { get; }

        public ShareLiveMessageParameter(string textMessage, string terminalId, string terminalDisplayName) : base(textMessage, ShareType.Live)
        {
            TerminalId = terminalId;
            TerminalDisplayName = terminalDisplayName;
        }
    }
}
