/*
 * Image element that holds its picture as raw bytes in Source. It adds that array to the size and
 * stretch handling of RTImage and raises OnWidthChanged after each update.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public class StaticImage : RTImage, IStaticImage
    {
        public event EventHandler OnWidthChanged;

        /// <summary>
        /// 图片
        /// </summary>
        [DataMember]
        public byte[] Source { get; set; }

        public StaticImage(IElement parent)
            : base(parent)
        {
            ElementType = ElementType.StaticImage;
        }

        public override IElement Clone()
        {
            var model = new StaticImage(null);
            InitilizeCloneImageElement(model);

            // The clone refers to the same byte array, so changing its contents in place affects
            // both images.
            model.Source = Source;

            return model;
        }

        public override void UpdateElementProperty(IElement element)
        {
            if (element is StaticImage imageControlElement)
            {
                Source = imageControlElement.Source;

                base.UpdateElementProperty(imageControlElement);
                // Raised after the base has copied Width and Height, with the source element as
                // sender. It fires on every matching update, even when the width is unchanged.
                OnWidthChanged?.Invoke(imageControlElement, EventArgs.Empty);
            }
        }
    }
}
