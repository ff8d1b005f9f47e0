/*
 * Event data pairing an added and a removed TermTemplate; both setters are private, so only the
 * constructor assigns them, without null checks.
 */
using System;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.DiagnosisTerm.Args
{
    public class TermTemplateChangedEventArgs : EventArgs
    {
        public TermTemplate Added { get; private set; }
        public TermTemplate Removed { get; private set; }
        public TermTemplateChangedEventArgs(TermTemplate added,TermTemplate removed)
        {
            Added = added;
            Removed = removed;
        }
    }
}
