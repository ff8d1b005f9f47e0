namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// Marks a record that a search list offers as an option.
    /// </summary>
    public interface ISearchOption
    {
    }
}
