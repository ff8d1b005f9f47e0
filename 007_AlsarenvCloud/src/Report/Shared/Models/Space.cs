/*
 * Inline spacer element that stores its width in SpaceWidth next to a unit count. Clone and
 * UpdateElementProperty copy both values in addition to the shared element state.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public class Space : InlineElement, ISpace
    {
        private const double SpaceUnit = 10.5;
        [DataMember]
        public int SpaceUnitCount { get; set; }

        [DataMember]
        public double SpaceWidth { get; set; }

        /// <summary>
        /// Read-only view of SpaceWidth; it does not depend on SpaceUnitCount, so change SpaceWidth
        /// to change it.
        /// </summary>
        public double Width
        {
            get { return SpaceWidth; }
        }

        public Space(IElement parent)
            : base(parent)
        {
            ElementType = ElementType.Space;
            SpaceUnitCount = 0;
            // A new space starts with a count of zero but a nonzero width, which shows the two
            // values are kept independently.
            SpaceWidth = 28.41;
        }

        public override IElement Clone()
        {
            var model = new Space(null);
            InitializeCloneElement(model);

            model.SpaceUnitCount = SpaceUnitCount;
            model.SpaceWidth = SpaceWidth;

            return model;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // Only another Space updates this one; any other element type is ignored.
            if (element is Space space)
            {
                SpaceUnitCount = space.SpaceUnitCount;
                SpaceWidth = space.SpaceWidth;

                base.UpdateElementProperty(space);
            }
        }
    }
}
