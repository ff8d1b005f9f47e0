/*
 * Pairs a button type and group id with an icon. DisplaySmallAvatar falls back to a default user
 * avatar when no icon is set.
 */
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Models
{
    public class GroupOperationButton : IClientModel
    {
        public byte[] Icon { get; set; }

        public byte[] DisplaySmallAvatar
        {
            get
            {
                // An empty array counts as missing, just like null, so both cases return the
                // default avatar.
                if (Icon != null && Icon.Any())
                {
                    return Icon;
                }
                return LoadImageHelper.LoadDefaultUserAvatar();
            }
        }
        public ButtonTypeEnum ButtonType { get; set; }
        public string GroupId { get; set; }
    }
}
