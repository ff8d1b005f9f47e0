/*
 * Answers device questions for shared code from Android system resources and the
 * device-orientation plugin, and can end the app process. Every value is read fresh on each call,
 * and nothing is cached.
 */
using System;
using vCloud.Utils.Dependencies;
using Xamarin.Forms;

using System.Diagnostics;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using Android.Content.Res;
using Android.OS;

namespace vCloud.Droid.Dependencies
{
		public class DeviceInfoAndroid : IDeviceInfo
		{
			public Size DisplaySize()
			{
				// Dividing pixels by density gives density-independent units, and the cast
				// truncates the result: a 1080-pixel width at density 2.625 becomes 411.
				int width = (int)(Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels / Android.Content.Res.Resources.System.DisplayMetrics.Density);
				int height = (int)(Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels / Android.Content.Res.Resources.System.DisplayMetrics.Density);

				return new Size() { Width = width, Height = height };
			}

			public void LockOrientation(DeviceOrientations orientation)
			{
				CrossDeviceOrientation.Current.LockOrientation(orientation);
			}

			public int NavbarHeight()
			{
				// Resolves the theme's action bar size attribute. GetDimension returns pixels, or
				// 0 when the attribute is missing, and the styled attributes must be recycled once
				// they have been read.
				var styledAttributes = Forms.Context.Theme.ObtainStyledAttributes(new int[] { Android.Resource.Attribute.ActionBarSize });
				int navBarHeight = (int)styledAttributes.GetDimension(0, 0);
				styledAttributes.Recycle();

				return navBarHeight;
			}

			public void Quit()
			{
				// Kills the current process at once, without the normal activity shutdown.
				Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
			}

			public void RestoreOrientation()
			{
			}

			public void UnlockOrientation()
			{
				CrossDeviceOrientation.Current.UnlockOrientation();
			}
			public DeviceOrientations UserOrientation()
			{
				// Any orientation other than landscape, including an undefined one, is reported as
				// portrait.
				if (Forms.Context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
					return DeviceOrientations.Landscape;
				else
					return DeviceOrientations.Portrait;
			}

			public void Log(string message)
			{
				Console.WriteLine(message);
			}

		    public string GetDeviceIPAddress()
		    {
                // Returns the first address listed by DNS resolution of the host name, which may
                // be a loopback or IPv6 address. Returns null when the list is empty.
                var addresses = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
                if (addresses != null && addresses.Length > 0 && addresses[0] != null)
                    return addresses[0].ToString();

                return null;
            }

        }
    }
