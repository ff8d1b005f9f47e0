using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// The description or cover changed: a recommended poster by name, or the uploaded cover images.
    /// </summary>
    public class TerminalInfoChangedArgs : EventArgs
    {
        public string RecommendedPosterName { get; }
        public IList<TerminalCoverImageItem> Items { get; } = new List<TerminalCoverImageItem>();
        public string TerminalId { get; }
        public string Description { get; }
        public TerminalInfoChangedArgs(string recommendedPosterName, string terminalId, string description)
        {
            RecommendedPosterName = recommendedPosterName;
            TerminalId = terminalId;
            Description = description;
        }
        public TerminalInfoChangedArgs(IList<TerminalCoverImageItem> items, string terminalId, string description)
        {
            Items = items;
            TerminalId = terminalId;
            Description = description;
        }
    }
}
