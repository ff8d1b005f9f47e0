/*
 * Base for models kept in the local database, giving each a string Id marked as the primary key
 * through CustomPrimaryKey.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public abstract class LocalDbModelBase : ClientModel, ILocalDbStorage
    {

        #region ILocalDbStorage

        [CustomPrimaryKey]
        public string Id { get; set; }

        #endregion
    }
}
