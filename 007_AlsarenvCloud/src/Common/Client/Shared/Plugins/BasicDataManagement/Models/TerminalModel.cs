/*
 * Read-only display view of one ITerminal. Each property reads the wrapped entity on every access,
 * so later changes to the entity show through without rebuilding the model.
 */
using System;

using Alsaren.vCloud.Common.Client.Shared.Helpers;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models
{
    public class TerminalModel : EntityModel<ITerminal>
    {
        public string Id => Entity.Id;

        /// <summary>
        /// 创建时间 
        /// </summary>
        public DateTime CreateTime
        {
            // Converts the stored time to the machine's local time zone on each read.
            get => Entity.CreateTime.ToLocalTime();
        }

        public string Name => Entity.Name;

        public string Password => Entity.Password;

        public string SerialNumber=> Entity.SerialNumber;

        public string Model=> Entity.Model;

        public string Description => Entity.Description;

        /// <summary>
        /// The three organization properties require Entity.Organization to be set; a null
        /// organization makes them throw.
        /// </summary>
        public string OrganizationName=> Entity.Organization.Name;

        public string OrganizationId => Entity.Organization.Id;

        public string OrganizationDescription => Entity.Organization.Description;

        public bool SupportLive => Entity.SupportLive;

        /// <summary>
        /// bool.ToString yields "True" or "False", and that text is passed as the key to
        /// WebTranslateHelper.
        /// </summary>
        public string ShowSupportLive => WebTranslateHelper.Translate(SupportLive.ToString(), null);

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="entity"></param>
        public TerminalModel(ITerminal entity): base(entity)
        {
            
        }
    }
}
