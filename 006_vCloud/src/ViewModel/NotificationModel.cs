/*
 * Holds whether a notification has been seen.
 */
namespace vCloud.ViewModel
{
    public class NotificationModel
    {
        public bool IsSeen { get; set; }
    }
}
