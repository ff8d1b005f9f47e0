/*
 * Base for read-only model wrappers: each derived model keeps the wrapped entity in the protected
 * Entity field and exposes its values through properties.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models
{
    public abstract class EntityModel<T> : IEntityModel where  T : IEntity
    {
        #region Protected Fields

        protected T Entity;

        #endregion Protected Fields

        #region Protected Constructors

        protected EntityModel(T entity) => Entity = entity;

        #endregion Protected Constructors
    }
}
