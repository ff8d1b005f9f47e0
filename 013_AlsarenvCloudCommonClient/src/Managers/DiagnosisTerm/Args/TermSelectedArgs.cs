/*
 * Event arguments carrying the descriptions and summaries of the selected signs, stored as the
 * given references.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm.Args
{
    public class TermSelectedArgs : EventArgs
    {
        /// <summary>
        /// 获取所选征象简述
        /// </summary>
        public IEnumerable<string> Summarys { get; }

        /// <summary>
        /// 获取所选征象描述
        /// </summary>
        public IEnumerable<string> Descriptions { get; }

        /// <summary>
        /// Descriptions come first in the parameter list and summaries second, the reverse of the
        /// property order, so callers must pass them in that order.
        /// </summary>
        public TermSelectedArgs(IEnumerable<string> descriptions, IEnumerable<string> summarys)
        {
            Summarys = summarys;
            Descriptions = descriptions;
        }
    }
}
