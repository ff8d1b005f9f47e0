/*
 * Chat states: ready, hands up, chatting, chatted, or hidden.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public enum TraningChatStatus
    {
        Ready,
        Handsup,
        Chatting,
        Chatted,
        Hide
    }
}
