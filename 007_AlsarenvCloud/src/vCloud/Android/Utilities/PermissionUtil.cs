/*
 * Static helpers around Android runtime permissions, which exist from API 23 (M). On older
 * versions every permission counts as granted and requests are skipped.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using System.Collections.Generic;

namespace vCloud.Android.Utilities
{
    public class PermissionUtil
    {
        public static bool HasPermission(Context context, string permission)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                {
                    if (context.CheckSelfPermission(permission) != Permission.Granted) //PackageManager.PERMISSION_GRANTED
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Results arrive later through the Activity's permission-result callback, under the same
        /// request code.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                activity.RequestPermissions(permissions, requestCode);
            }
        }

        /// <summary>
        /// Returns only the permissions not yet granted, or null when all are granted or the OS is
        /// older than M, never an empty array. For example, asking for camera and microphone with
        /// only camera granted yields the microphone entry alone.
        /// </summary>
        public static string[] GetDeniedPermissions(Context context, string[] permissions)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                List<string> deniedPermissions = new List<string>();
                foreach (string permission in permissions)
                {
                    if (context.CheckSelfPermission(permission) != Permission.Granted) //PackageManager.PERMISSION_GRANTED
                    {
                        deniedPermissions.Add(permission);
                    }
                }

                int size = deniedPermissions.Count;
                if (size > 0)
                {
                    return deniedPermissions.ToArray();
                }
            }

            return null;
        }
    }
}
