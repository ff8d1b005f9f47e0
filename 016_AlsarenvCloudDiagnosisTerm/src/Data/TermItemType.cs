/*
 * Lists the two values Description and Summary, numbered 0 and 1.
 */
namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    public enum TermItemType
    {
        Description,
        Summary
    }
}
