using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the system terminal subdistribution
    /// </summary>
    public interface IAssignTerminal : IFeature
    {
        /// <summary>
        /// 管理员发送的AssignUserTerminalRequest消息，AccountManager接受到该消息，调用此事件。
        /// 处理访问公司终端、取消访问公司终端和取消访问单个终端的消息。
        /// </summary>
        event EventHandler<AssignUserTerminalsByAdminArgs> AssignUserTerminalsChanged;


        /// <summary>
        /// Raised for terminal assignment changes in general, as opposed to the admin-initiated
        /// changes reported by AssignUserTerminalsChanged.
        /// </summary>
        event EventHandler<AssignTerminalChangedArgs> AssignTerminalChanged;

        /// <summary>
        /// 直接订阅终端截图分发记录
        /// </summary>
        event EventHandler ScreenshotRecordChanged;

        /// <summary>
        /// 验证码绑定终端
        /// </summary>
        /// <param name="uniqueId">终端唯一码</param>
        Task<AssignUserTerminalByUniqueIdResult2> AssignTerminalByUniqueIdAsync(string uniqueId);

        /// <summary>
        /// 上传封面图片
        /// </summary>
        /// <param name="imageData">图片</param>
        /// <returns>封面图片Id</returns>
        Task<string> UploadCoverImageAsync(byte[] imageData);

        /// <summary>
        /// 删除终端
        /// </summary>
        /// <param name="terminalId">要删除的终端Id</param>
        Task<bool> DeleteTerminalAsync(string terminalId);

        /// <summary>
        /// 更新终端信息
        /// </summary>
        /// <param name="terminalId">终端Id</param>
        /// <param name="description">终端描述</param>
        /// <param name="fileToken">海报</param>
        /// <param name="isRecommendedPoster">推荐海报开关</param>
        Task<UpdateTerminalInfoStatus> UpdateTermianlInfoAsync(string terminalId, string description, string fileToken,bool isRecommendedPoster);

        /// <summary>
        /// 验证终端是否存在
        /// </summary>
        /// <param name="terminalName">终端名称</param>
        /// <returns>是否存在</returns>
        Task<CheckTerminalResultInfo> CheckTerminalIsExistAsync(string terminalName);

        /// <summary>
        /// 创建新的终端
        /// </summary>
        /// <param name="info">终端信</param>
        /// <param name="fileToken">logo文件Id</param>
        Task<AddTerminalResultInfo> AddNewTerminalAsync(NewTerminalInfo info, string fileToken);

        /// <summary>
        /// Binds a terminal using its name and password, as opposed to
        /// AssignTerminalByUniqueIdAsync, which uses the unique code.
        /// </summary>
        Task<AssignResult> AssignTerminalAsync(string terminalName, string terminalPassword);


        /// <summary>
        /// Looks up organizations by country, province and city, in that order of scope.
        /// </summary>
        Task<IEnumerable<OrganizationInfo>> GetOrganizationInfosAsync(string countryName, string provinceName, string cityName);


        /// <summary>
        /// Resolves the unique code for a terminal name, which can then be passed to
        /// AssignTerminalByUniqueIdAsync.
        /// </summary>
        Task<string> GetUniquedIdByTerminalNameAsync(string terminalName);
    }
}
