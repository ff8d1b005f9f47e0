namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Kind of a report label: a default or custom tag, a tab of the tree or a selectable group.
    /// </summary>
    public enum CustomTagEnumeration
    {
        DefaultTag,
        CustomTag,
        Tab,
        Select,
    }
}
