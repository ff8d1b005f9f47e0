/*
 * Term element levels, System and User, each tagged with a Description attribute.
 */
using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    public enum TermElementLevel
    {
        [Description("")]
        System,

        [Description("/term/term")]
        User
    }
}
