/*
 * Event data carrying selected summaries and descriptions; the constructor takes descriptions
 * first, then summaries, the reverse of the property order.
 */
using System;
using System.Collections.Generic;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args
{

    public class TermSelectedArgs : EventArgs
    {
        public IEnumerable<string> Summarys { get; }
        public IEnumerable<string> Descriptions { get; }
        public TermSelectedArgs(IEnumerable<string> descriptions, IEnumerable<string> summarys)
        {
            this.Summarys = summarys;
            this.Descriptions = descriptions;
        }
    }
}
