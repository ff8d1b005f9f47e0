/*
 * Models a report block that lays images out in a grid of Column by Row cells, and can be stored
 * with both DataContract and Json.NET serialization. The constructor sets the layout defaults.
 * Clone builds a detached copy, and UpdateElementProperty copies grid settings from another atlas,
 * so a new grid property must be added to both methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Alsaren.vCloud.Report.Shared.Models
{
	[Serializable, JsonObject, DataContract(IsReference = true, Namespace = "")]
    public class AtlasElement : Element, IBlockElement, IInputImageListElement
    {
        #region public property
        /// <summary>
        /// The list starts empty and can only be replaced through the private setter, for example
        /// by DataContract deserialization.
        /// </summary>
        public IReadOnlyList<IElement> Elements { get; private set; }

        /// <summary>
        /// DataContract sees the children only through this private property, and JsonIgnore keeps
        /// Json.NET from also writing them here; the getter returns a new List built from Elements,
        /// and the setter stores the deserialized list as Elements.
        /// </summary>
        [JsonIgnore, DataMember]
        List<IElement> DataContractElements
        {
            get => new List<IElement>(Elements);
            set => Elements = value;
        }

        [DataMember]
        public int Column { get; set; }

        [DataMember]
        public int Row { get; set; }

        [DataMember]
        public bool HasImageBorder { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public bool TransparentBackground { get; set; }

        [DataMember]
        public bool HasGap { get; set; }
        #endregion

        #region constructor
        public AtlasElement(IReportElement parent) : base(parent)
        {
            Elements = new List<IElement>();
            ElementType = ElementType.AtlasElement;
            HorizontalAlignment = HorizontalLayout.Center;
            VerticalAlignment = VerticalLayout.Top;
            // The default grid is 2 columns by 4 rows, which gives eight image cells.
            Column = 2;
            Row = 4;
            HasGap = true;
        }
        #endregion

        #region public method
        public override IElement Clone()
        {
            // The clone has no parent, and its Elements is the empty list from the constructor;
            // only Row, Column and the three display flags are copied here after the shared clone
            // setup.
            var element = new AtlasElement(null);
            InitializeCloneElement(element);
            element.Row = this.Row;
            element.Column = this.Column;
            element.HasImageBorder = this.HasImageBorder;
            element.TransparentBackground = this.TransparentBackground;
            element.HasGap = this.HasGap;
            return element;
        }

        public IElementValue GetDefaultValue()
        {
            // A new atlas value is an empty image list.
            return new ImageListElementValue(new List<IImageElementValue>());
        }

        public override void UpdateElementProperty(IElement element)
        {
            // If the argument is not an AtlasElement, nothing is changed, not even the base
            // properties.
            if (element is AtlasElement atlasElement)
            {
                Row = atlasElement.Row;
                Column = atlasElement.Column;
                HasImageBorder = atlasElement.HasImageBorder;
                TransparentBackground = atlasElement.TransparentBackground;
                HasGap = atlasElement.HasGap;
                base.UpdateElementProperty(atlasElement);
            }
        }
        #endregion
    }
}
