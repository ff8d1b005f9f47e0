/*
 * Holds the icon bytes, button type and group id for a group operation button. DisplaySmallAvatar
 * returns the icon when it has at least one byte; otherwise it loads the default user avatar on
 * every read.
 */
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Models
{
    public class GroupOperationButton : IClientModel
    {
        public byte[] Icon { get; set; }
        public byte[] DisplaySmallAvatar
        {
            get
            {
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
