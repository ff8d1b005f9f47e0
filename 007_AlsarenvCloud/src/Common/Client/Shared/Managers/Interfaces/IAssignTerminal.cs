/*
 * Declares the terminal-assignment feature. It fetches and uploads cover images; adds, checks,
 * updates and deletes terminals; assigns terminals by unique id or by name and password; and looks
 * up organizations and a unique id from a terminal name. Two events report assignment changes.
 * UploadCoverImageAsync returns a string, and the add and update methods take a string fileToken.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IAssignTerminal : IFeature
    {
        event EventHandler<AssignUserTerminalsByAdminArgs> AssignUserTerminalsChanged;
        event EventHandler<AssignTerminalChangedArgs> AssignTerminalChanged;

        /// <summary>
        /// Locates the image by storage URL and file id. IAccountManager's cover lookup instead
        /// takes a token and a thumbnail flag.
        /// </summary>
        Task<byte[]> GetCoverImageAsync(string storageUrl, string fileId);

        /// <summary>
        /// 通过终端Id分配终端
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        Task<AssignUserTerminalByUniqueIdResult2> AssignTerminalByUniqueIdAsync(string uniqueId);

        Task<string> UploadCoverImageAsync(byte[] imageData);

        Task<bool> DeleteTerminalAsync(string terminalId);

        Task<UpdateTerminalInfoStatus> UpdateTermianlInfoAsync(string terminalId, string description, string fileToken, bool isRecommendedPoster);

        /// <summary>
        /// 检查终端是否已存在
        /// </summary>
        /// <param name="terminalName"></param>
        /// <returns></returns>
        Task<CheckTerminalResultInfo> CheckTerminalIsExistAsync(string terminalName);

        Task<AddTerminalResultInfo> AddNewTerminalAsync(NewTerminalInfo info, string fileToken);

        /// <summary>
        /// Identifies the terminal by name and password, unlike AssignTerminalByUniqueIdAsync.
        /// </summary>
        Task<AssignResult> AssignTerminalAsync(string terminalName, string terminalPassword);

        Task<IEnumerable<OrganizationInfo>> GetOrganizationInfosAsync(string countryName, string provinceName, string cityName);

        Task<string> GetUniquedIdByTerminalNameAsync(string terminalName);
    }
}
