/*
 * Tries to free the default camera by opening it and releasing it at once. Any failure, such as
 * the camera being held elsewhere, is swallowed.
 */
using System;
using Android.Hardware;
using vCloud.Utils.Interfaces;

namespace vCloud.Droid.Dependencies
{
	public class CameraUtil : ICameraUtil
    {
        public void TryReleaseCamera()
        {
            try
            {
                Camera.Open().Release();
            }
            catch (Exception)
            {
            }
        }
    }
}
