/*
 * Mutable record of a refresh's status and attempt count, keyed by room, terminal and message ids.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class RefreshStatusInfo
    {
        public RefreshStatus RefreshStatus { get; set; }
        public int CurrentAttempt { get; set; }
        public string RoomId { get; set; }
        public string TerminalId { get; set; }
        public string MessageId { get; set; }
    }
}
