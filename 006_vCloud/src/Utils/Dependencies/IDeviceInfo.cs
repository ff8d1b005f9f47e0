/*
 * Contract for device-level services: screen size, quitting, locking, unlocking and restoring
 * orientation, navigation bar height, logging, the user's orientation, and the device IP address.
 */
using System;
using Xamarin.Forms;
using Plugin.DeviceOrientation.Abstractions;

namespace vCloud.Utils.Dependencies
{
    public interface IDeviceInfo
    {
        Size DisplaySize();

        void Quit();

        void LockOrientation(DeviceOrientations orientation);

        void UnlockOrientation();

        void RestoreOrientation();

        int NavbarHeight();

        void Log(String message);

        DeviceOrientations UserOrientation();

		string GetDeviceIPAddress();
    }
}
