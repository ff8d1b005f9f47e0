/*
 * Event data holding a single summary string, fixed once set by the constructor.
 */
using System;

namespace Alsaren.vCloud.DiagnosisTerm.Args
{
    public class TermItemChangedEventArgs : EventArgs
    {
        public string Summary { get; }

        public TermItemChangedEventArgs(string summary)
        {
            Summary = summary;
        }
    }
}
