/*
 * Event data naming an added and a removed template, both set by the constructor and read-only
 * outside the class through private setters.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args
{
    public class TermTemplateChangedEventArgs : EventArgs
    {
		public TermTemplate Added { get; private set; }
		public TermTemplate Removed { get; private set; }

		public TermTemplateChangedEventArgs(TermTemplate added, TermTemplate removed)
		{
			this.Added = added;
			this.Removed = removed;
		}
    }
}
