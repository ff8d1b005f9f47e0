/*
 * Keeps the selectable server list in step with an EnumStringParameter, whose Source holds the
 * server names and whose Value holds the selected name; each name's address sits in its own
 * StringParameter. The constructor builds ServerUrls and picks a default. Assigning
 * DedaultServerUrl writes the name back, splits the address into ServerAddress and Port, and
 * reports it to the server config manager. AddServerAddress validates and resolves an address,
 * then adds it on the main dispatcher and saves user common settings, while DeleteServerUrlItem
 * removes an entry and saves. Entries named "fenritorserver", in any case, are never deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Common;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ServerAddressConfig
    {
        /// <summary>
        /// Its Value is written by the DedaultServerUrl setter, and its Source is rebuilt by
        /// ChangeSource after adds and deletes.
        /// </summary>
        private EnumStringParameter _parameter;
        private readonly ISystemManager _systemManager;
        private readonly IClientServerConfigManager _serverManager;
        /// <summary>
        /// Starts null. Because the setter ignores null, it stays null only if the constructor
        /// finds neither a matching item nor an AutoConfigurationServer.
        /// </summary>
        private ServerUrlItem _dedaultServerUrl;
        public ObservableCollection<ServerUrlItem> ServerUrls { get; }
        /// <summary>
        /// Acts only for a non-null value that is a different instance, since ServerUrlItem does
        /// not override equality. Assigning the current item again does nothing.
        /// </summary>
        public ServerUrlItem DedaultServerUrl
        {
            get=> _dedaultServerUrl;
            set
            {
                if (_dedaultServerUrl!=value&&value!=null)
                {
                    _dedaultServerUrl = value;
                    _parameter.Value = _dedaultServerUrl.ServerName;
                    OnDedaultServerUrlChanged();
                }
            }
        }

        private void OnDedaultServerUrlChanged()
        {
            var server = DedaultServerUrl.ServerAddress.Split(':');
            if (server.Length == 2)
            {
                Port = int.Parse(server[1]);
            }
            else
            {
                Port = 80;
            }
            ServerAddress = server[0];
            _serverManager.UpdateServerParameter(DedaultServerUrl.ServerName, DedaultServerUrl.ServerAddress,true);
        }

        /// <summary>
        /// ServerAddress and Port are set only by OnDedaultServerUrlChanged, so they stay null and
        /// 0 until a default is assigned.
        /// </summary>
        public string ServerAddress { get; private set; }
        public int Port { get; private set; }


        /// <summary>
        /// Walks Source in order and skips names already added or lacking a StringParameter. The
        /// default is the item named by Value, or else AutoConfigurationServer, which is not added
        /// to ServerUrls. Because the field starts null, this first assignment already writes the
        /// parameter and calls UpdateServerParameter.
        /// </summary>
        public ServerAddressConfig(EnumStringParameter serverParameter, IClientServerConfigManager serverManager)
        {
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _parameter = serverParameter;
            _serverManager = serverManager;
            ServerUrls = new ObservableCollection<ServerUrlItem>();
            foreach (var serverItem in serverParameter.Source)
            {
                var findItem = ServerUrls.FirstOrDefault(x => x.ServerName == serverItem);
                if (findItem==null)
                {
                    var serverPara = _systemManager.GetParameter<StringParameter>(serverItem);
                    if (serverPara!=null)
                    {
                        var serverAddress = serverPara.Value;
                        var serverUrlItem = new ServerUrlItem(serverItem, serverAddress,true);
                        ServerUrls.Add(serverUrlItem);
                    }
                }
            }
            var defaultItem = ServerUrls.FirstOrDefault(x => x.ServerName == serverParameter.Value);
            if (defaultItem != null)
            {
                DedaultServerUrl = defaultItem;
            }
            else
            {
                DedaultServerUrl = _serverManager.AutoConfigurationServer;
            }            
        }

        /// <summary>
        /// The first failing check decides the result. The checks are: empty or all digits; an
        /// existing address; a port part that is missing, empty, longer than five characters or
        /// followed by another ':'; a dotted host of at most three all-digit parts; DNS; then the
        /// server check. Examples: "8080", "host" and "10.0.1:80" give WrongFormat, while
        /// "myhost:80" goes on to DNS.
        /// </summary>
        public AddServerResult AddServerAddress(string serverAddress)
        {
            if (string.IsNullOrEmpty(serverAddress))
            {
                return AddServerResult.WrongFormat;
            }
            var regex = new Regex("^[0-9]+$");
            if (regex.Match(serverAddress).Success)
            {
                return AddServerResult.WrongFormat;
            }
            // Addresses are compared as exact strings, so "Host:80" and "host:80" count as
            // different.
            var serverKeyExist = ServerUrls.Any(x => ServerKeyExist(x, serverAddress,x.ServerName));
            if (serverKeyExist)
            {
                return AddServerResult.Exist;
            }
            var ipPortArry = serverAddress.Split(':');
            if (ipPortArry.Length < 2 || string.IsNullOrEmpty(ipPortArry[1])||ipPortArry[1].Length>5)
            {
                return AddServerResult.WrongFormat;
            }
            if (ipPortArry.Length > 2)
            {
                return AddServerResult.WrongFormat;
            }
            var ipArry = ipPortArry[0].Split('.');
            if (ipArry.Length < 4)
            {
                var ipResult = true;
                foreach (var item in ipArry)
                {
                    ipResult &= regex.Match(item).Success;
                }
                if (ipResult)
                {
                    return AddServerResult.WrongFormat;
                }
            }
            var ipAddress = GetIpAddress(ipPortArry[0]);
            // When the new host does not resolve, the current default's host is tried. If that
            // fails too, the result is ConnectFailed; otherwise, or when the default address is
            // empty, it is WrongFormat.
            if (ipAddress == null)
            {
                var defaultServer = DedaultServerUrl.ServerAddress;
                if (!string.IsNullOrEmpty(defaultServer))
                {
                    var defaultServerAddress = defaultServer.Split(':')[0];
                    if (GetIpAddress(defaultServerAddress) == null)
                    {
                        return AddServerResult.ConnectFailed;
                    }
                }
                return AddServerResult.WrongFormat;
            }
            var checkResult =CheckServerHelper.CheckServerExit(serverAddress);
            if (checkResult==false)
            {
                return AddServerResult.NoExist;
            }
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Set in the finally block, so WaitOne returns once the dispatched block ends, even if
            // it throws.
            var manEvent = new ManualResetEvent(false);
            platformManager.MainDispatcher.Invoke(() =>
            {
                manEvent.Reset();
                try
                {                    
                    // The entry is named by its own address and is not made the default. If the
                    // check below finds a match, nothing is added or saved, yet the method still
                    // returns Success.
                    var serverItem = new ServerUrlItem(serverAddress,serverAddress,true);
                    //当没有重名的ServerUrl才添加到集合中
                    if (ServerUrls.FirstOrDefault(x => ServerKeyExist(x, serverItem.ServerAddress, x.ServerName)) == null)
                    {
                        ServerUrls.Add(serverItem);
                        _parameter.ChangeSource(ServerUrls.Select(x => x.ServerName).ToList(), DedaultServerUrl.ServerName);
                        _systemManager.AddServerItemParameter(new StringParameter() { Name = serverItem.ServerName, Value = serverItem.ServerAddress, Section = "UserCommonSetting" });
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
        /// An address match counts as existing unless the matching entry is named "fenritorserver"
        /// (case-insensitive). That entry's address never blocks an add.
        /// </summary>
        private bool ServerKeyExist(ServerUrlItem itemInCollection,string serverAddress,string serverName)
        {
            return itemInCollection.ServerAddress == serverAddress &&
                   serverName.ToLower() != "fenritorserver";
        }

        private IPAddress GetIpAddress(string host)
        {
            IPAddress ipAddress = null;
            IPAddress[] addresses = null;
            try
            {
                var task = new Thread(() =>
                {
                    try
                    {
                        addresses = Dns.GetHostAddresses(host);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format("in {0} get host failed.{1}", nameof(ServerAddressConfig), ex));
                    }
                });
                task.Start();
                if (!task.Join(1000))
                {
                    try
                    {
                        task.Abort();
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format("in {0} abort thread failed.{1}", nameof(ServerAddressConfig), ex));
                    }

                    Logger.WriteLineError($"in {nameof(ServerAddressConfig)} get hosts timeout.");
                }
                ipAddress = addresses?.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetworkV6);
                if (ipAddress == null)
                {
                    ipAddress = addresses?.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("in {0} get Ip address from host failed.{1}", nameof(ServerAddressConfig), ex));
            }
            return ipAddress;
        }

        /// <summary>
        /// Removes by address, but never the "fenritorserver" entry. Returns false when nothing
        /// matched, and settings are saved only on removal.
        /// </summary>
        public bool DeleteServerUrlItem(ServerUrlItem item)
        {
            // Matches by ServerAddress only, so the first entry with that address is removed even
            // if item is another instance. DedaultServerUrl is left as it is, and its name is
            // passed to ChangeSource.
            var foundItem = ServerUrls.FirstOrDefault(x => x.ServerAddress == item.ServerAddress && x.ServerName.ToLower() != "fenritorserver");
            if (foundItem != null)
            {
                ServerUrls.Remove(foundItem);
                _parameter.ChangeSource(ServerUrls.Select(x => x.ServerName).ToList(), DedaultServerUrl.ServerName);
                _systemManager.SaveUserCommonSetting();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Immutable server entry whose ServerName, ServerAddress and IsCustomServer are fixed by the
    /// constructor.
    /// </summary>
    public class ServerUrlItem
    {
        public string ServerName { get; }
        public string ServerAddress { get; }
        public bool IsCustomServer { get; }

        public ServerUrlItem(string serverName,string serverAddress,bool isCustomServer)
        {
            ServerName = serverName;
            ServerAddress = serverAddress;
            // The name check ignores case, so "FenritorServer" is also forced to non-custom
            // whatever is passed in. A null name throws.
            if (serverName.ToLower() == "fenritorserver")
            {
                //不能删除fenritor Server
                IsCustomServer =false;
            }
            else
            {
                IsCustomServer = isCustomServer;
            }
            
        }

    }
}
