/*
 * Carries the term added and the term removed in one change notification; the constructor stores
 * both values without any checks.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args
{
    public class TermChangedEventArgs : EventArgs
    {
        public Term AddedTerm { get; }
        public Term RemovedTerm { get; }
        public TermChangedEventArgs(Term added, Term removed)
        {
            this.AddedTerm = added;
            this.RemovedTerm = removed;
        }
    }
}
