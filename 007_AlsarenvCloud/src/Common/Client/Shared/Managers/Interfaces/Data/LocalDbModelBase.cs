/*
 * Common base for the locally stored models. Every subclass inherits a string Id marked as the
 * primary key, the ClientModel base and the ILocalDbStorage interface.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Models;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public abstract class LocalDbModelBase : ClientModel, ILocalDbStorage
    {
        [CustomPrimaryKey] public string Id { get; set; }
    }
}
