/*
 * A group address whose DisplayName is simply its Name, read afresh each time.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LocalGroupAddress : LocalDbModelBase, IAddress
    {
        public string Name { get; set; }

        [CustomIgnore]
        public string DisplayName => Name;
    }
}
