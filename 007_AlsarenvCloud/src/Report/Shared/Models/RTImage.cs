/*
 * Abstract base for image elements that holds the stretch mode and size. Derived clones call
 * InitilizeCloneImageElement to copy the shared element state plus these three values.
 * UpdateElementProperty copies the same values from another image and then runs the inline-element
 * update.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public abstract class RTImage : InlineElement, IImage
    {
        protected RTImage(IElement parent)
            : base(parent)
        {
            // New images start at 200 by 200 with uniform stretch.
            Stretch = ImageStretch.Uniform;
            Width = 200;
            Height = 200;
        }

        /// <summary>
        /// 拉伸
        /// </summary>
        [DataMember]
        public ImageStretch Stretch { get; set; }

        /// <summary>
        /// 宽度 
        /// </summary>
        [DataMember]
        public double Width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        [DataMember]
        public double Height { get; set; }

        /// <summary>
        /// Call this on a freshly created image during Clone. Element state is copied before the
        /// image settings.
        /// </summary>
        protected void InitilizeCloneImageElement(IImage image)
        {
            InitializeCloneElement(image);

            image.Stretch = Stretch;
            image.Width = Width;
            image.Height = Height;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // An argument that is not an RTImage changes nothing, not even the base properties.
            if (element is RTImage imageControlElement)
            {
                Stretch = imageControlElement.Stretch;
                Width = imageControlElement.Width;
                Height = imageControlElement.Height;

                base.UpdateElementProperty(imageControlElement);
            }
        }
    }
}
