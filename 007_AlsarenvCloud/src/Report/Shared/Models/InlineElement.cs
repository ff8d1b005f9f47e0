/*
 * Provides the abstract base for elements that paragraphs hold inline, passing the parent straight
 * to Element and adding no state of its own.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Report.Shared.Models
{
    using Interfaces;

    using Newtonsoft.Json;

    using System;

    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public abstract class InlineElement : Element, IInLineElemnt
    {
        protected InlineElement(IElement parent)
            : base(parent)
        {
        }
    }
}
