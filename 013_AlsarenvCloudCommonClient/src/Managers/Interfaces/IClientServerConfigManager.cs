using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the client server manager interface
    /// </summary>
   public interface IClientServerConfigManager : IClientManager
    {
        /// <summary>
        /// 自动配置的服务器IP 地址
        /// </summary>
        ServerUrlItem AutoConfigurationServer { get; }
        /// <summary>
        /// 配置文件中获取到的服务器配置
        /// </summary>
        ServerAddressConfig ServerConfig { get; set; }

        /// <summary>
        /// 服务器地址
        /// </summary>
        string ServerAddress { get; }
        /// <summary>
        /// 端口
        /// </summary>
        int Port { get; }
       
        /// <summary>
        /// A list of candidate server URLs.
        /// </summary>
        List<string> FenritorServerUrls { get; }

            /// <summary>
            /// With isDefaultValue true, the value is written as the default for the named
            /// parameter.
            /// </summary>
            void UpdateServerParameter(string name, string value, bool isDefaultValue = true);

        /// <summary>
        /// Reloads AutoConfigurationServer.
        /// </summary>
        void ReloadAutoServer();


    }

}
