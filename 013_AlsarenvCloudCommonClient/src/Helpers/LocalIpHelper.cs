/*
 * Finds an IPv4 address for this machine and returns it as a string. Network interfaces are
 * scanned in the order the system lists them, and the first Ethernet or Wi-Fi interface that has a
 * gateway, is up and has an IPv4 unicast address gives the result. When none qualifies or the scan
 * throws, the first address from the DNS host lookup is used, and failing that the loopback text
 * 127.0.0.1.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    public class LocalIpHelper
    {
        public static string GetLocalIP()
        {
            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface networkInterface in networkInterfaces)
                {
                    // Interfaces with no gateway are skipped, whatever their type.
                    if (networkInterface.GetIPProperties().GatewayAddresses.FirstOrDefault() != null)
                    {
                        if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        {
                            string outputSringLan = GetIPAddressStr(networkInterface);
                            if (!string.IsNullOrEmpty(outputSringLan))
                            {
                                return outputSringLan;
                            }
                        }
                        if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                        {
                            string outputSringWifi = GetIPAddressStr(networkInterface);
                            if (!string.IsNullOrEmpty(outputSringWifi))
                            {
                                return outputSringWifi;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Get local Ip failed:{0}", ex.ToString()));
            }
            // This line is reached whenever the scan did not return, not only after an exception.
            Logger.WriteLineError("Can not get local ipv4 from gateway, try to get first ipv4 from local");
            string ipAddress = GetIPAddressStrFromLocal();
            if (!string.IsNullOrEmpty(ipAddress))
            {
                return ipAddress;
            }
            // This is the last resort, so GetLocalIP never returns an empty string.
            return "127.0.0.1";
        }

        /// <summary>
        /// Returns the first IPv4 unicast address of an interface that is up. It returns an empty
        /// string if the interface is down or has only other address families, such as only IPv6.
        /// </summary>
        private static string GetIPAddressStr(NetworkInterface networkInterface)
        {
            if (networkInterface.OperationalStatus != OperationalStatus.Up)
            {
                Logger.WriteLineInfo("Can not get ip from current network type:" + networkInterface.NetworkInterfaceType.ToString() + " " + string.Format("due to current network status is :{0}", networkInterface.OperationalStatus));
                return string.Empty;
            }
            foreach (UnicastIPAddressInformation ipAddr in networkInterface.GetIPProperties().UnicastAddresses)
            {
                if (ipAddr.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ipAddr.Address.ToString();
                }
            }
            return string.Empty;
        }

        private static string GetIPAddressStrFromLocal()
        {
            try
            {
                // Takes the first entry of the host's address list without checking its family. An
                // empty list throws, and the catch turns that into an empty string.
                string ipaddress = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
                if (!string.IsNullOrEmpty(ipaddress))
                {
                    Logger.WriteLineInfo("Get from local successfully." + ipaddress);
                    return ipaddress;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo(string.Format("Get from local failed: {0}", ex.ToString()));
                return string.Empty;
            }
            return string.Empty;
        }
    }
}
