/*
 * Defines an image element for report templates whose default value is a new FileImageValue. It
 * adds comment, read-only, border and transparent-background options to the inherited image. It
 * answers the image-list members with fixed values, one column and no gap, and reports its border
 * flag as HasImageBorder. Clone and UpdateElementProperty copy these extra options together with
 * the shared element fields.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;
using System;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class InputImage : RTImage, IInputImage
    {
        #region Properties
        /// <summary>
        /// const fields of border
        /// </summary>
        public const int ImageBorderThickness = 1, ImageBorderPadding = 3, ImageBorderIncreament = 7;

        public static readonly RTColor ImageBorderColor = RTColor.DimGray;

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public bool HasBorder { get; set; }

        [DataMember]
        public bool TransparentBackground { get; set; }
        #endregion

        #region Constructor

        public InputImage(IElement parent)
            : base(parent)
        {
            this.ElementType = ElementType.InputImage;
            // Overrides the Stretch alignment set by the Element constructor, so input images
            // start centred both ways.
            this.HorizontalAlignment = HorizontalLayout.Center;
            this.VerticalAlignment = VerticalLayout.Center;
        }
        #endregion
        public IElementValue GetDefaultValue()
        {
            return new FileImageValue(string.Empty);
        }
        #region ImageList interface methods
        /// <summary>
        /// These interface setters discard assignments, so Column and HasGap always read as 1 and
        /// false, and HasImageBorder follows HasBorder.
        /// </summary>
        public int Column { get => 1; set { } }

        public bool HasGap { get => false; set { } }

        public bool HasImageBorder { get => this.HasBorder; set { } }
        #endregion

        public override IElement Clone()
        {
            // The clone starts with a null parent, and the caller is responsible for attaching it
            // to a tree.
            var element = new InputImage(null);
            this.InitilizeCloneImageElement(element);
            element.Comment = this.Comment;
            element.IsReadOnly = this.IsReadOnly;
            element.HasBorder = this.HasBorder;
            element.TransparentBackground = this.TransparentBackground;

            return element;
        }

        public override void UpdateElementProperty(IElement element)
        {
            var inputImage = element as InputImage;
            // A source that is not an InputImage is ignored entirely. Even the base copy of Id,
            // tags and layout is skipped.
            if (inputImage != null)
            {
                this.Comment = inputImage.Comment;
                this.IsReadOnly = inputImage.IsReadOnly;
                this.HasBorder = inputImage.HasBorder;
                this.TransparentBackground = inputImage.TransparentBackground;
                base.UpdateElementProperty(inputImage);
            }

        }
    }
}
