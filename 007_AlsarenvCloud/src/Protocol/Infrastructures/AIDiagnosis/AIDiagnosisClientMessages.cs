using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis
{
    /// <summary>
    /// report AI select result (client-side data built from the AI select-index reply).
    /// </summary>
    public class ReportAISelectResult
    {
        public List<AISelectIndex> AISelectIndexes { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    /// <summary>
    /// AI select index (client-side data built from the AI select-index reply).
    /// </summary>
    public class AISelectIndex
    {
        public string TerminalDataId { get; set; }
        public List<int> AIIndexes { get; set; }
    }
}
