/*
 * Reacts to the system's download-complete broadcast by looking up the finished download in
 * DownloadManager and showing a short toast with the downloaded file's name. Any exception inside
 * the handler is caught and reported to the app's event tracker instead of propagating.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;
using vCloud.Utils.Dependencies;
using File = Java.IO.File;

namespace vCloud.Droid
{
    public class CustomBoradcastReceiver : BroadcastReceiver
    {
        public long enqueue;
        public DownloadManager dm;
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                DownloadManager downloadManager = (DownloadManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.DownloadService);
                string action = intent.Action;
                // Other broadcast actions are ignored; only a completed download leads to the
                // query.
                if (global::Android.App.DownloadManager.ActionDownloadComplete.Equals(action))
                {
                    DownloadManager.Query query = new DownloadManager.Query();
                    // If the broadcast carries no id extra, -1 is used as the id.
                    long downloadId = intent.GetLongExtra(DownloadManager.ExtraDownloadId, -1);
                    query.SetFilterById(downloadId);
                    global::Android.Database.ICursor c = downloadManager.InvokeQuery(query);
                    if (c.MoveToFirst())
                    {
                        var fileUri = c.GetString(c.GetColumnIndex(global::Android.Provider.Downloads.ColumnLocalUri));
                        var fileInfo = new System.IO.FileInfo(fileUri);
                        // The name is the last path segment of the local URI, URL-decoded, so an
                        // escaped %20 in the stored name shows as a space.
                        var safeFileName = System.Web.HttpUtility.UrlDecode(fileInfo.Name);

                        Toast.MakeText(global::Android.App.Application.Context, "İndirildi: " + safeFileName, ToastLength.Short).Show();

                    }

                    c.Close();

                }

            }
            catch (System.Exception ex)
            {
                vCloud.Utils.Dependencies.GasConnect.Track_App_Event("ixlaNix ERROR:", "CustomBoradcastReceiver.OnReceive " + ex.ToString());
            }
        }

    }




}
