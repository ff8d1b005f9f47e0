/*
 * Collects file paths of gallery images from the Android MediaStore, newest first by date added.
 * It keeps only images that are not flagged private, whose path contains the app root folder, and
 * whose path does not contain the vCloud folder. Before querying, it may ask for storage
 * permission through the platform manager and block until that request finishes. Errors raised
 * while querying or reading the cursor are logged, and the caller receives whatever paths had been
 * gathered by then, possibly none.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Android.Database;
using Android.Provider;
using ICursor = Android.Database.ICursor;
using Xamarin.Forms;

namespace vCloud.Android.Utilities
{
    internal class GalleryImageHelper
    {
        public static IList<string> GetAllImagePaths()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // When permission is missing and the request grants it, the method calls itself
            // again. Any other outcome falls through and queries anyway, which the catch below
            // absorbs.
            if (platformManager.PermissionsHelper.RequestPermissionsReadPhoto != null && !platformManager.PermissionsHelper.HasPermission(global::Android.Manifest.Permission.WriteExternalStorage))
            {
                // Blocks the calling thread until the asynchronous permission request completes.
                var result = platformManager.PermissionsHelper.RequestPermissionsReadPhoto().GetAwaiter().GetResult();

                // The permission is checked again rather than relying on the request result alone,
                // so the method calls itself only once the permission actually exists, and that
                // second call skips this block.
                if (result && platformManager.PermissionsHelper.HasPermission(global::Android.Manifest.Permission.WriteExternalStorage))
                {
                    return GetAllImagePaths();
                }
            }
            var imagePaths = new List<string>();
            // Only the file path and the private flag are requested from the provider.
            var columns = new[] { MediaStore.Images.Media.InterfaceConsts.Data, MediaStore.Images.Media.InterfaceConsts.IsPrivate };
            var sortOrder = MediaStore.Images.Media.InterfaceConsts.DateAdded + " DESC";
            ICursor cursor = null;
            try
            {
                cursor = Forms.Context.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri,
                    columns, null, null, sortOrder, null);
                // The return value of MoveToFirst is not checked. With an empty result the cursor
                // sits on no row, so the reads in the loop throw and the catch ends with an empty
                // list.
                cursor.MoveToFirst();
                do
                {
                    int dataColumn = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                    var imagePath = cursor.GetString(dataColumn);

                    int isPrivateColumn = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.IsPrivate);
                    int isPrivate = cursor.GetInt(isPrivateColumn);

                    // Both folder tests are substring matches, not prefix matches. A path is kept
                    // only when IsPrivate is 0, the path contains AppRootFolderPath, and it does
                    // not contain VCloudFolder.
                    if (isPrivate == 0 && !imagePath.Contains(platformManager.VCloudFolder) && imagePath.Contains(platformManager.AppRootFolderPath))
                    {
                        imagePaths.Add(imagePath);
                    }
                } while (cursor.MoveToNext());
            }
            catch (Exception ex)
            {
                // Paths added before the failure stay in the returned list.
                Logger.WriteLineError($"Get image paths from device failed, ex:{ex}.");
            }
            finally
            {
                // cursor is still null here when Query itself threw.
                cursor?.Close();
            }

            return imagePaths;
        }
    }
}
