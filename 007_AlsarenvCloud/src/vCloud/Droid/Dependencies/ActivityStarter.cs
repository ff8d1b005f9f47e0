/*
 * Launches other apps by package name and falls back to a store page when the package is not
 * installed. Each method first asks the package manager for a launch intent to decide whether the
 * app is present. Every intent is started from the application context rather than an activity,
 * which is why each one carries the NewTask flag.
 */
using System;
using Android.Content;
using vCloud.Utils.Interfaces;

namespace vCloud.Droid.Dependencies
{
    public class ActivityStarter : IActivityStarter
    {
        public void StartExternalApp(string packageName, string scheme, string playStoreUrl)
        {
            var intent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(packageName);
            if (intent != null)
            {
                // When the app is installed, its launch intent is replaced by a view intent for
                // the scheme URI, so the app opens through its URI handler. Otherwise playStoreUrl
                // is opened.
                intent = new Intent(Intent.ActionView);
                intent.AddFlags(ActivityFlags.NewTask);
                intent.SetData(Android.Net.Uri.Parse(scheme));
                Android.App.Application.Context.StartActivity(intent);
            }
            else
            {
                intent = new Intent(Intent.ActionView);
                intent.AddFlags(ActivityFlags.NewTask);
                intent.SetData(Android.Net.Uri.Parse(playStoreUrl));
                Android.App.Application.Context.StartActivity(intent);
            }
        }

        public void StartActivity(string packageName, string bridgeUrl)
        {
            var intent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(packageName);
            if (intent != null)
            {
                intent.AddFlags(ActivityFlags.NewTask);

                var bundle = new Android.OS.Bundle();
                // The target app receives bridgeUrl as a string extra under the key "bridgeUrl".
                bundle.PutString("bridgeUrl", bridgeUrl);
                intent.PutExtras(bundle);

                Android.App.Application.Context.StartActivity(intent);
            }
            else
            {
                intent = new Intent(Intent.ActionView);
                intent.AddFlags(ActivityFlags.NewTask);
                // The market scheme with details?id= opens the store listing for packageName.
                intent.SetData(Android.Net.Uri.Parse("market://details?id=" + packageName));
                Android.App.Application.Context.StartActivity(intent);
            }
        }

        public void StartZoomClient(string packageName, string parameters)
        {
            var intent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(packageName);

            if (intent != null)
            {
                intent.AddFlags(ActivityFlags.NewTask);
                // Combined with NewTask, ClearTask removes any existing task of the target app.
                // The app therefore starts fresh with loginParam instead of resuming an old
                // screen.
                intent.AddFlags(ActivityFlags.ClearTask);
                intent.AddFlags(ActivityFlags.ClearTop);
                var bundle = new Android.OS.Bundle();
                bundle.PutString("loginParam", parameters);
                intent.PutExtras(bundle);
                Android.App.Application.Context.StartActivity(intent);
            }
            else
            {
                intent = new Intent(Intent.ActionView);
                intent.AddFlags(ActivityFlags.NewTask);
                intent.SetData(Android.Net.Uri.Parse("market://details?id=" + packageName));
                Android.App.Application.Context.StartActivity(intent);
            }
        }
    }
}
