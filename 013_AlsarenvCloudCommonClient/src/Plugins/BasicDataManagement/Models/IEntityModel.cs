namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models
{
    /// <summary>
    /// Marks the view-side models that wrap an administration record.
    /// </summary>
    public interface IEntityModel
    {
    }
}
