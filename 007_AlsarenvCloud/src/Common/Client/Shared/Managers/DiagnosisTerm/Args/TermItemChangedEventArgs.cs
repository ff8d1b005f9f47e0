/*
 * Event data that carries a single summary string, stored as given and read-only afterwards.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args
{
    public class TermItemChangedEventArgs : EventArgs
    {
        public string Summary { get; }
        public TermItemChangedEventArgs(string summary)
        {
            this.Summary = summary;
        }
    }
}
