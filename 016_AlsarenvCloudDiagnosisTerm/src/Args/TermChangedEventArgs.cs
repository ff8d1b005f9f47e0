/*
 * Event data carrying one added Term and one removed Term, both stored exactly as passed without
 * null checks.
 */
using System;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.DiagnosisTerm.Args
{
    public class TermChangedEventArgs : EventArgs
    {
        public Term AddedTerm { get; }
        public Term RemovedTerm { get; }

        public TermChangedEventArgs(Term added, Term removed)
        {
            AddedTerm = added;
            RemovedTerm = removed;
        }
    }
}
