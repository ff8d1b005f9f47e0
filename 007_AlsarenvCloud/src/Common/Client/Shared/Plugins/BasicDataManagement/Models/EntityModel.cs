/*
 * Base for display models that wrap one entity; subclasses read its values through the protected
 * Entity field.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models
{
    public abstract class EntityModel<T>: IEntityModel
        where T: IEntity
    {
        protected T Entity;

        protected EntityModel(T entity)
        {
            Entity = entity;
        }
    }
}
