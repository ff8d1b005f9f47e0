/*
 * Read-only view of a terminal entity. Each property reads straight from the wrapped entity,
 * except that the creation time is converted to local time and the live-support flag becomes
 * translated text.
 */
using System;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models
{
    public class TerminalModel : EntityModel<ITerminal>
    {
        #region Public Constructors

        public TerminalModel(ITerminal entity) : base(entity)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public string Id => Entity.Id;

        /// <summary>
        /// Converted on every read; a value of Unspecified kind is treated as UTC by ToLocalTime.
        /// </summary>
        public DateTime CreateTime => Entity.CreateTime.ToLocalTime();

        public string Name => Entity.Name;

        public string Password => Entity.Password;

        public string SerialNumber => Entity.SerialNumber;

        public string Model => Entity.Model;

        public string Description => Entity.Description;

        /// <summary>
        /// The three organization properties read Entity.Organization on every access, so they need
        /// it to be non-null.
        /// </summary>
        public string OrganizationName => Entity.Organization.Name;

        public string OrganizationId => Entity.Organization.Id;

        public string OrganizationDescription => Entity.Organization.Description;

        public bool SupportLive => Entity.SupportLive;

        /// <summary>
        /// Translates the text "True" or "False" that bool.ToString produces.
        /// </summary>
        public string ShowSupportLive => WebTranslateHelper.Translate(SupportLive.ToString());
#endregion Public Properties
    }
}
