namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    /// <summary>
    /// Set in constructors to mark which level of the hierarchy a term belongs to.
    /// </summary>
    public enum TermType
    {
        Category,
        Application,
        Item,
        UndefinedSummary,
        // Members the client logic (013) uses.
        UnDefinedSummary,
        UnfinedSummary,
    }
}
