/*
 * Coordinates a runtime-permission request for an Activity, using the permission list and request
 * code from a PermissionInterface. RequestPermissions refreshes the denied list and then either
 * asks the system or reports success. The Activity's permission result must then be passed to
 * RequestPermissionsResult, which reports success or failure through the interface.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace vCloud.Android.Utilities
{
    public class PermissionHelper
    {
        private Activity mActivity;
        private PermissionInterface mPermissionInterface;
        /// <summary>
        /// This is null when nothing is denied or the OS predates runtime permissions, as
        /// GetDeniedPermissions returns.
        /// </summary>
        private string[] mDeniedPermissions;

        public PermissionHelper(Activity activity, PermissionInterface permissionInterface)
        {
            this.mActivity = activity;
            this.mPermissionInterface = permissionInterface;
            mDeniedPermissions = PermissionUtil.GetDeniedPermissions(mActivity, mPermissionInterface.GetPermissions());
        }

        public bool HasDenniedPermission
        {
            get => false;
        }

        public void RequestPermissions()
        {
            mDeniedPermissions = PermissionUtil.GetDeniedPermissions(mActivity, mPermissionInterface.GetPermissions());
            if (HasDenniedPermission)
            {
                PermissionUtil.RequestPermissions(mActivity, mDeniedPermissions, mPermissionInterface.GetPermissionsRequestCode());
            }
            else
            {
                mPermissionInterface.RequestPermissionsSuccess();
            }
        }

        public bool RequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == mPermissionInterface.GetPermissionsRequestCode())
            {
                bool result = true;
                // A single denied entry fails the whole request, while an empty grant array, as
                // after an interrupted dialog, counts as success.
                foreach (Permission p in grantResults)
                {
                    if (p == Permission.Denied)
                    {
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    mPermissionInterface.RequestPermissionsSuccess();
                }
                else
                {
                    mPermissionInterface.RequestPermissionsFail();
                }
                // True means the code matched and the result was handled; false lets the caller
                // route the result elsewhere.
                return true;
            }

            return false;
        }
    }
}
