/*
 * Android services for push messaging. When the legacy InstanceID token refreshes,
 * RegistrationIntentService runs on a worker thread, deletes and re-requests the token, stores it
 * in Global.Token and subscribes to the "global" topic. The Firebase messaging service reads each
 * data payload, drops a message whose id repeats the previous one, then either shows it inside the
 * app through Session.Client when the activity state is "Resumed" or posts a system notification
 * that reopens MainActivity with the payload as extras.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Iid;
using Android.Util;
using Android.OS;
using Firebase.Messaging;

namespace vCloud.Droid.Dependencies.PushNotification
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.android.gms.iid.InstanceID" })]

    internal class MyInstanceIdListenerService : InstanceIDListenerService
    {
        // Hands the work to RegistrationIntentService so token retrieval runs on that service's
        // worker thread instead of in this callback.
        public override void OnTokenRefresh()
        {
            var intent = new Intent(this, typeof(RegistrationIntentService));
            StartService(intent);
        }
    }

    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : Firebase.Iid.FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            var refreshedToken = Firebase.Iid.FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token received");
            SendRegistrationToServer(refreshedToken);
        }
        void SendRegistrationToServer(string token)
        {


        }

    }

    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : Firebase.Messaging.FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        public const string PRIMARY_CHANNEL = "default";

        // Remembers only the single previous message id per service instance, so only back-to-back
        // duplicates are filtered; an empty string means none has been seen yet.
        string lastNotificationMessageId = "";
        public override void OnMessageReceived(Firebase.Messaging.RemoteMessage message)
        {
            Log.Debug("message arrived", "");
            if (!string.IsNullOrEmpty(lastNotificationMessageId))
                Log.Debug("firebase messaging", "lastNotificationMessageId: " + lastNotificationMessageId);

            if (!string.IsNullOrEmpty(lastNotificationMessageId) && message.MessageId == lastNotificationMessageId)
                return;

            // These keys are read with the indexer and must be present; a missing key throws here,
            // before the id is recorded, so a retry with the same id is not filtered.
            string notificationType = message.Data["notificationType"];
            string notificationMessage = message.Data["message"];
            string resourceId = message.Data["resourceId"];
            string userId = message.Data["other-parameter"];
            string link;
            // "link" is optional; when absent TryGetValue leaves link null.
            message.Data.TryGetValue("link", out link);
            lastNotificationMessageId = message.MessageId;

            Log.Debug("MyGcmListenerService", "Message: " + message?.ToString());
            Log.Debug("MyGcmListenerService", "notificationType: " + notificationType);

            try
            {
                // In the foreground the message is shown inside the app on the UI thread; any
                // exception on this path falls back to a system notification.
                if (vCloud.Utils.Session.ActivityCase == "Resumed")
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { vCloud.Utils.Session.Client.ShowNotificationMessage("Quaneto VCloud", notificationMessage, notificationType, resourceId, link, userId); });
                }
                else
                    SendNotification(notificationMessage, notificationType, resourceId, link, userId);
            }
            catch (Exception)
            {
                SendNotification(notificationMessage, notificationType, resourceId, link, userId);
            }
        }
        void SendNotification(string message, string notificationType, string resourceId, string link, string userId)
        {
            try
            {
                // When paused the in-app message is still queued, and the system notification
                // below is posted in every state.
                if (vCloud.Utils.Session.ActivityCase == "Paused")
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { vCloud.Utils.Session.Client.ShowNotificationMessage("Quaneto VCloud", message, notificationType, resourceId, link, userId); });
            }
            catch (Exception)
            {
            }
            var intent = new Intent(this, typeof(MainActivity));
            // SingleTop lets an existing MainActivity at the top of the stack receive the extras
            // instead of a second instance being created.
            intent.AddFlags(ActivityFlags.SingleTop);
            intent.PutExtra("notification_message",message);
            intent.PutExtra("notification_notificationType",notificationType);
            intent.PutExtra("notification_resourceId",resourceId);
            intent.PutExtra("notification_link",link);
            // A random request code makes each PendingIntent distinct, so UpdateCurrent does not
            // overwrite the extras of earlier notifications; OneShot lets it fire only once.
            var pendingIntent = PendingIntent.GetActivity(this, Guid.NewGuid().GetHashCode(), intent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
            AndroidX.Core.App.NotificationCompat.Builder notificationBuilder;

            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            // Notification channels exist from Android O on; re-creating a channel with the same
            // id does not reset it, so this runs on every message.
            if (Build.VERSION.SdkInt >=
BuildVersionCodes.O)
            {
                NotificationChannel channel = new NotificationChannel(PRIMARY_CHANNEL,  new Java.Lang.String("Primary"),  NotificationImportance.High);
                notificationManager.CreateNotificationChannel(channel);
                notificationBuilder = new AndroidX.Core.App.NotificationCompat.Builder(this, PRIMARY_CHANNEL);
            }
            else
                notificationBuilder = new AndroidX.Core.App.NotificationCompat.Builder(this);
            


            // The small icon is looked up by reflection on a drawable field named "icon"; a
            // missing field throws.
            int icon = (int)typeof(Resource.Drawable).GetField("icon").GetValue(null);
            notificationBuilder.SetSmallIcon(icon);
            notificationBuilder.SetContentTitle("Quaneto VCloud");
            notificationBuilder.SetSound(Android.Provider.Settings.System.DefaultNotificationUri);
            notificationBuilder.SetAutoCancel(true);
            notificationBuilder.SetContentIntent(pendingIntent);
            notificationBuilder.SetContentText(message);


            // A random id from 0 to 9999 keeps notifications separate; a repeated id replaces the
            // earlier notification.
            var id = new Java.Util.Random().NextInt(10000);
            
            notificationManager.Notify(id, notificationBuilder.Build());


        }

    }

    [Service(Exported = false)]

    public class RegistrationIntentService : IntentService
    {
        /// <summary>
        /// The name passed to the base constructor names the worker thread.
        /// </summary>
        public RegistrationIntentService() : base("RegistrationIntentService") {
           
            
        }

        /// <summary>
        /// IntentService runs this on its background thread and stops itself once the queued
        /// intents are handled.
        /// </summary>
        protected override void OnHandleIntent(Intent intent)
        {

            try
            {
                Log.Info("RegistrationIntentService", "Calling InstanceID.GetToken");

                // Make sure we're the only ones calling InstanceID.GetToken
                lock (this)
                {


                    var instanceID = InstanceID.GetInstance(this);

                    try
                    {
                        // Deleting the instance ID first forces a fresh token below; an
                        // IOException here is ignored so the token request still runs.
                        instanceID.DeleteInstanceID();
                    }
                    catch (Java.IO.IOException e)
                    {
                    }

                    // The instance is fetched again after deletion so the token is requested from
                    // the new instance ID.
                    instanceID = InstanceID.GetInstance(this);

                    string senderId = "YOUR_SENDER_ID"; // matches the Sender ID you used from Google Developers page
                    string token = instanceID.GetToken(senderId, "FCM", null);

                    Log.Info("RegistrationIntentService", "GCM Registration Token received");

                    // The token is kept only in Global.Token for the rest of the app to read.
                    SendRegistrationToAppServer(token);

                    SubscribeToTopics(token, Topics);
                }
            }
            catch (Exception e)
            {
                // Any failure is only logged, leaving Global.Token and topic subscriptions as they
                // were.
                Log.Debug("RegistrationIntentService", "Failed to get a registration token");
            }

        }

        /// <summary>
        /// The single topic every device subscribes to after registration.
        /// </summary>
        static readonly string[] Topics = { "global" };

        void SendRegistrationToAppServer(string token)
        {
            Global.Token = token;
        }

        void SubscribeToTopics(string token, string[] topics)
        {   
            foreach (var topic in topics)
                Firebase.Messaging.FirebaseMessaging.Instance.SubscribeToTopic(topic);
        }


    }
}
