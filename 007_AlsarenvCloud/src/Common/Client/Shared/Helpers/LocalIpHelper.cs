/*
 * Picks an IPv4 address for this machine, preferring an active wired or wireless adapter that has
 * a gateway. GetLocalIP walks the network interfaces and asks GetIPAddressStr for each eligible
 * one. If none yields an address, or enumeration throws, it falls back to the first address DNS
 * returns for the host name, and finally to the loopback address 127.0.0.1.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Helpers
{
    public class LocalIpHelper
    {
        /// <summary>
        /// 获取本机IP类
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIP()
        {
            try
            {
                // 获取本机网络接口IP  
                var ipCollect = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                // Interfaces are taken in the order the system reports them, so an earlier Wi-Fi
                // adapter wins over a later Ethernet one.
                foreach (var item in ipCollect)
                {
                    var gatewayIpInformationArray = item.GetIPProperties().GatewayAddresses.FirstOrDefault();
                    // An interface with no gateway address is skipped even if it has an IPv4
                    // address.
                    if (gatewayIpInformationArray == null)
                    {
                        continue;
                    }

                    if (item.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                    {
                        string ip = GetIPAddressStr(item);
                        if (!string.IsNullOrEmpty(ip))
                        {
                            return ip;
                        }
                    }

                    if (item.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                    {
                        string ip = GetIPAddressStr(item);
                        if (!string.IsNullOrEmpty(ip))
                        {
                            return ip;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get local Ip failed:{ex}");
            }
            //如果无网关信息，仍然包含在网卡信息中
            //从本机可作为路由的设备IP
            Logger.WriteLineError("Can not get local ipv4 from gateway, try to get first ipv4 from local");
            string localIp = GetIPAddressStrFromLocal();
            if (!string.IsNullOrEmpty(localIp))
            {
                return localIp;
            }

            // Reached only when both the interface scan and the DNS lookup produce nothing.
            return "127.0.0.1";
        }

        private static string GetIPAddressStr(System.Net.NetworkInformation.NetworkInterface networkInterface)
        {
            // An adapter that is not up returns empty so the caller moves on to the next
            // interface.
            if (networkInterface.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Up)
            {
                Logger.WriteLineInfo("Can not get ip from current network type:" + networkInterface.NetworkInterfaceType.ToString() + " " + $"due to current network status is :{networkInterface.OperationalStatus}");
                return string.Empty;
            }

            // IP配置
            foreach (var ip in networkInterface.GetIPProperties().UnicastAddresses)
            {
                // IP类型 AddressFamily.InterNetwork = IPV4 
                if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    // The first IPv4 unicast address wins; an adapter with only IPv6 addresses
                    // yields empty.
                    return ip.Address.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 从本机可作为路由的设备IP
        /// </summary>
        /// <returns></returns>
        private static string GetIPAddressStrFromLocal()
        {
            try
            {
                string strHostName = Dns.GetHostName();
                // A host with no addresses makes AddressList[0] throw, which the catch turns into
                // an empty string.
                string ip = Dns.GetHostByName(strHostName).AddressList[0].ToString();
                if (!string.IsNullOrEmpty(ip))
                {
                    Logger.WriteLineInfo($"Get from local successfully.{ip}");
                    return ip;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Get from local failed: {ex}");
                return string.Empty;
            }

            return string.Empty;
        }
    }
}
