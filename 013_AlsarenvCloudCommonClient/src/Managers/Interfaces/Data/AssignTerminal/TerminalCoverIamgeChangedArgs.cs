using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// A terminal cover was chosen for preview: a recommended poster by name, or images of a picked picture.
    /// </summary>
    public class TerminalCoverIamgeChangedArgs : EventArgs
    {
        public string RecommendedPosterName { get; }
        public IList<TerminalCoverImageItem> Items { get; } = new List<TerminalCoverImageItem>();
        public string TerminalId { get; }
        public TerminalCoverIamgeChangedArgs(string recommendedPosterName, string terminalId)
        {
            RecommendedPosterName = recommendedPosterName;
            TerminalId = terminalId;
        }
        public TerminalCoverIamgeChangedArgs(IList<TerminalCoverImageItem> items, string terminalId)
        {
            Items = items;
            TerminalId = terminalId;
        }
    }
}
