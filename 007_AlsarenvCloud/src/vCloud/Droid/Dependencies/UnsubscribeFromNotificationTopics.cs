/*
 * Android implementation of the unsubscribe interface: it deletes the Firebase instance ID and its
 * FCM token, invalidating this install's registration; any exception from either call is
 * discarded.
 */
using System;
using Firebase.Iid;
using Firebase.Messaging;
using vCloud.Utils.Dependencies;

namespace vCloud.Droid.Dependencies
{
    public class UnsubscribeFromNotificationTopics : IUnsubscribeFromNotificationTopics
    {
        public async void UnsubscribeAll()
        {
            try
            {
                FirebaseInstanceId.Instance.DeleteInstanceId();
                FirebaseInstanceId.Instance.DeleteToken(FirebaseInstanceId.Instance.Id,"FCM");
            }
            catch (Exception)
            {
            }
        }

        public void UnsubscribeFromTopic(string topic)
        {
        }
    }
}
