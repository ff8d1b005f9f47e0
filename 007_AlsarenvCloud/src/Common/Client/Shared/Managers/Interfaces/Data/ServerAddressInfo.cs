/*
 * Keeps the list of selectable server entries and which one is the default. Names come from an
 * enum-string setting's Source, each looked up as its own string setting to get the address, and
 * the default is the entry whose name equals the setting's Value. Setting the default writes its
 * name back and splits its address into host and port. AddServerAddress validates a typed
 * host:port, resolves it by DNS within one second, then adds and saves the entry on the main
 * dispatcher; DeleteServerUrlItem removes an entry and saves.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ServerAddressConfig
    {
        /// <summary>
        /// Setting whose Source lists the server names and whose Value is the default server's
        /// name; Update replaces it.
        /// </summary>
        private EnumStringParameter _parameter;
        private readonly ISystemManager _systemManager;
        private ServerUrlItem _dedaultServerUrl;

        public ObservableCollection<ServerUrlItem> ServerUrls { get; }

        /// <summary>
        /// Compares by reference; a changed value must not be null, since its ServerName is written
        /// into the setting first. When the constructor finds no match, null equals the still-null
        /// field, so nothing runs.
        /// </summary>
        public ServerUrlItem DedaultServerUrl
        {
            get => _dedaultServerUrl;
            set
            {
                if (_dedaultServerUrl != value)
                {
                    _dedaultServerUrl = value;
                    _parameter.Value = _dedaultServerUrl.ServerName;
                    OnDedaultServerUrlChanged();
                }
            }
        }

        private void OnDedaultServerUrlChanged()
        {
            var tempString = DedaultServerUrl.ServerAddress.Split(':');
            if (tempString.Length == 2)
            {
                Port = int.Parse(tempString[1]);
            }
            else
            {
                Port = 80;
            }
            ServerAddress = tempString[0];
        }

        public string ServerAddress { get; private set; }

        public int Port { get; private set; }

        public ServerAddressConfig(EnumStringParameter serverParameter, ISystemManager systemManager)
        {
            _parameter = serverParameter;
            _systemManager = systemManager;
            ServerUrls = new ObservableCollection<ServerUrlItem>();
            // Each name in Source is also the name of a string setting whose Value is the address;
            // entries built here are marked not custom.
            foreach (var serverItem in _parameter.Source)
            {
                var serverAddress = _systemManager.GetParameter<StringParameter>(serverItem).Value;
                var item = new ServerUrlItem(serverItem, serverAddress, false);
                ServerUrls.Add(item);
            }
            DedaultServerUrl = ServerUrls.FirstOrDefault(x => x.ServerName == _parameter.Value);
        }

        /// <summary>
        /// Adds only names not already listed, marking them custom; existing entries are neither
        /// changed nor removed. If the new Value names no entry, the current default stays.
        /// </summary>
        public void Update(EnumStringParameter serverParameter)
        {
            _parameter = serverParameter;
            foreach (var serverItem in _parameter.Source)
            {
                var findItem = ServerUrls.FirstOrDefault(x => x.ServerName == serverItem);
                if (findItem == null)
                {
                    var serverAddress = _systemManager.GetParameter<StringParameter>(serverItem).Value;
                    var item = new ServerUrlItem(serverItem, serverAddress, true);
                    ServerUrls.Add(item);
                }
            }
            DedaultServerUrl = ServerUrls.FirstOrDefault(x => x.ServerName == _parameter.Value) ?? DedaultServerUrl;
        }

        public AddServerResult AddServerAddress(string serverAddress)
        {
            if (string.IsNullOrEmpty(serverAddress))
            { return AddServerResult.WrongFormat; }

            // Matches text made only of digits: it rejects an all-digit input such as "8080" here,
            // and later tests each dotted part of the host.
            var pattern = new Regex("^[0-9]+$");
            var nameMatch = pattern.Match(serverAddress);
            if (nameMatch.Success)
            {
                return AddServerResult.WrongFormat;
            }

            if (ServerUrls.Any(x => x.ServerAddress == serverAddress))
            { return AddServerResult.Exist; }

            var tempStrings = serverAddress.Split(':');
            // Needs exactly one colon and a non-empty port of at most five characters: "host" and
            // "host:" fail, "host:123456" fails on length, and "a:b:c" passes here but fails the
            // next check. Duplicates above are found by exact comparison of the whole text.
            if (tempStrings.Length < 2 || string.IsNullOrEmpty(tempStrings[1]) || tempStrings[1].Length > 5)
            { return AddServerResult.WrongFormat; }
            if (tempStrings.Length > 2)
            { return AddServerResult.WrongFormat; }

            // A host of fewer than four dotted parts that are all digits, such as "10.0.1", is
            // rejected; "example.com" passes because "example" is not all digits, and four or more
            // parts skip this check.
            var arr = tempStrings[0].Split('.');
            if (arr.Length < 4)
            {
                bool noContain255 = true;
                foreach (var item in arr)
                {
                    noContain255 &= pattern.Match(item).Success;
                }
                if (noContain255)
                {
                    return AddServerResult.WrongFormat;
                }
            }

            // When the host does not resolve, the default server's host, with any port removed, is
            // resolved too: if that also fails the result is ConnectFailed, otherwise, or when the
            // default address is empty, WrongFormat.
            var address = GetIpAddress(tempStrings[0]);
            if (address == null)
            {
                var defaultSeverAddress = DedaultServerUrl.ServerAddress;

                if(!string.IsNullOrEmpty(defaultSeverAddress))
                {
                    var colonIndex = defaultSeverAddress.IndexOf(':');
                    var defaultHost = colonIndex >= 0 ? defaultSeverAddress.Remove(colonIndex) : defaultSeverAddress;
                    var address1 = GetIpAddress(defaultHost);
                    if (address1 == null)
                    {
                        return AddServerResult.ConnectFailed;
                    }
                }

                return AddServerResult.WrongFormat;
            }

            // The add runs through the main dispatcher while this thread waits on the event; it is
            // set in finally, so it is signalled even when the add throws.
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var manEvent = new ManualResetEvent(false);
            platformManager.MainDispatcher.Invoke(() =>
            {
                manEvent.Reset();
                try
                {
                    // The typed text becomes both name and address of a custom entry. The
                    // duplicate check is repeated; if it hits, nothing is added yet Success is
                    // still returned. Otherwise Source is rebuilt from all names keeping the
                    // default, the address is registered as a UserCommonSetting string setting,
                    // and settings are saved.
                    var item = new ServerUrlItem(serverAddress, serverAddress, true);
                    if (ServerUrls.FirstOrDefault(x => x.ServerAddress == item.ServerAddress) == null)
                    {
                        ServerUrls.Add(item);
                        _parameter.ChangeSource(ServerUrls.Select(x => x.ServerName).ToList(), DedaultServerUrl.ServerName);
                        _systemManager.AddServerItemParameter(new StringParameter { Name = item.ServerName, Value = item.ServerAddress, Section = "UserCommonSetting" });
                        _systemManager.SaveUserCommonSetting();
                    }
                }
                finally
                {
                    manEvent.Set();
                }
            });
            manEvent.WaitOne();
            return AddServerResult.Success;
        }

        /// <summary>
        /// Resolves on a separate thread and waits at most 1000 ms, aborting and logging on
        /// timeout; errors, including any from Abort, are logged. Returns an IPv6 address if
        /// present, else IPv4, else null for a timeout, failure or no results.
        /// </summary>
        private IPAddress GetIpAddress(string host)
        {
            IPAddress ipAddress = null;
            IPAddress[] ipAddresses = null;
            try
            {
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        ipAddresses = Dns.GetHostAddresses(host);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"in {nameof(ServerAddressConfig)} get host failed.{e}");
                    }
                });
                thread.Start();
                if (!thread.Join(1000))
                {
                    try
                    {
                        thread.Abort();
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"in {nameof(ServerAddressConfig)} abort thread failed.{e}");
                    }
                    Logger.WriteLineError("in ServerAddressConfig get hosts timeout.");
                }
                ipAddress = ipAddresses?.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetworkV6);
                if (ipAddress == null)
                {
                    ipAddress = ipAddresses?.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"in {nameof(ServerAddressConfig)} get Ip address from host failed.{ex}");
            }
            return ipAddress;
        }

        /// <summary>
        /// Removes the item with the same address and saves the setting; returns false if none
        /// matches. When the default is the item removed, the first remaining item becomes the
        /// default.
        /// </summary>
        public bool DeleteServerUrlItem(ServerUrlItem item)
        {
            var foundItem = ServerUrls.FirstOrDefault(x => x.ServerAddress == item.ServerAddress);
            if (foundItem != null)
            {
                ServerUrls.Remove(foundItem);
                // Matching is by address, not reference. If the removed entry was the default and
                // none remain, the default still points at it and its name is saved as the
                // default.
                if (foundItem == DedaultServerUrl && ServerUrls.Count > 0)
                {
                    DedaultServerUrl = ServerUrls[0];
                }
                _parameter.ChangeSource(ServerUrls.Select(x => x.ServerName).ToList(), DedaultServerUrl.ServerName);
                _systemManager.SaveUserCommonSetting();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Immutable server entry; IsCustomServer is true for entries added by Update or
    /// AddServerAddress and false for those built by the constructor.
    /// </summary>
    public class ServerUrlItem
    {
        public string ServerName { get; }
        public string ServerAddress { get; }

        public bool IsCustomServer { get; }

        public ServerUrlItem(string serverName, string serverAddress, bool isCustomServer)
        {
            ServerName = serverName;
            ServerAddress = serverAddress;
            IsCustomServer = isCustomServer;
        }
    }
}
