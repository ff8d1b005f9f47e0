/*
 * Contract for unsubscribing from one named notification topic or from all of them.
 */
namespace vCloud.Utils.Dependencies
{
    public interface IUnsubscribeFromNotificationTopics
    {
        void UnsubscribeAll();
        void UnsubscribeFromTopic(string topic);
    }
}
