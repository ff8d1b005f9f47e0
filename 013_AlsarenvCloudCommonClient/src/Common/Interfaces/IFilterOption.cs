/*
 * A selectable filter entry with a read-only id and a read-only description.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IFilterOption
    {
        string Id { get; }


        bool IsSelected { get; set; }


        string Description { get; }


    }
}
