/*
 * Filter option for a terminal, described by its TerminalDisplayName and selected by default like
 * every FilterOption.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Models
{
    public class TerminalOption : FilterOption<TerminalInfo>
    {
        public override string Description => Data.TerminalDisplayName;

        public TerminalOption(TerminalInfo data) : base(data)
        {
        }
    }
}
