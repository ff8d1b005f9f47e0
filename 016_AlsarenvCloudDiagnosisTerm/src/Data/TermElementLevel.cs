namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    /// <summary>
    /// System entries skip duplicate checks on add; User entries are merged by name.
    /// </summary>
    public enum TermElementLevel
    {
        System = 0,
        User = 1,
        // Members the client logic (013) uses.
        Default,
        EHR,
        Item,
    }
}
