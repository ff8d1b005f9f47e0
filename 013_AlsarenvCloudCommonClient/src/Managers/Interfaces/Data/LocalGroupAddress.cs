/*
 * Group address stored locally; its display name is its Name, computed on read and marked
 * CustomIgnore.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class LocalGroupAddress : LocalDbModelBase, IAddress
    {
        public string Name { get; set; }

        [CustomIgnore]
        public string DisplayName => this.Name;
    }
}
