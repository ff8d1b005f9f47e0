/*
 * Builds one shared DisplayTag object per display message element, pairing a DisplayTagId with the
 * TransferType its value is sent as, and exposes them as static properties. InitializeTags must
 * run before any property is read, because until then every property is null. Later calls do
 * nothing, since the _initialized flag is checked first.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    class DisplayTags
    {
        /// <summary>
        /// Set only as the last step of InitializeTags, so a true value means every property below
        /// has been assigned.
        /// </summary>
        static bool _initialized = false;

        internal static void InitializeTags()
        {
            // This guard makes repeated calls no-ops. Without it, a second call would replace
            // every property with a new tag object.
            if (_initialized == false)
            {
                // Requests and replies are built as Dictionary tags, whose value is a dictionary
                // of further elements. String, Integer and Binary tags hold single values such as
                // the channel id, an index or image bytes.
                GetImage = new DisplayTag(DisplayTagId.GetImage, TransferType.Dictionary);
                DisplayChannelId = new DisplayTag(DisplayTagId.DisplayChannelId, TransferType.String);
                ImageIndex = new DisplayTag(DisplayTagId.ImageIndex, TransferType.Integer);

                GetImageSuccess = new DisplayTag(DisplayTagId.GetImageSuccess, TransferType.Dictionary);
                GetImagesSuccess = new DisplayTag(DisplayTagId.GetImagesSuccess, TransferType.Dictionary);
                Image = new DisplayTag(DisplayTagId.Image, TransferType.Binary);
                // Images is List-typed while Image is Binary, so the multi-image and single-image
                // shapes each have their own tag.
                Images = new DisplayTag(DisplayTagId.Images, TransferType.List);
                GetImages = new DisplayTag(DisplayTagId.GetImages, TransferType.Dictionary);

                Requests = new DisplayTag(DisplayTagId.Requests, TransferType.List);

                CreateDisplayChannel = new DisplayTag(DisplayTagId.CreateDisplayChannel, TransferType.Dictionary);
                CreateDisplayChannelSuccess = new DisplayTag(DisplayTagId.CreateDisplayChannelSuccess, TransferType.Dictionary);
                CloseDisplayChannel = new DisplayTag(DisplayTagId.CloseDisplayChannel, TransferType.Dictionary);

                DataType = new DisplayTag(DisplayTagId.DataType, TransferType.Integer);
                FileToken = new DisplayTag(DisplayTagId.FileToken, TransferType.String);

                ImageCount = new DisplayTag(DisplayTagId.ImageCount, TransferType.Integer);
                BasicData = new DisplayTag(DisplayTagId.BasicData, TransferType.Binary);

                _initialized = true;
            }
        }

        /// <summary>
        /// These properties can only be assigned inside this class. They are typed as MessageTag,
        /// so callers see the base type even though each value is a DisplayTag.
        /// </summary>
        public static MessageTag GetImage { get; private set; }
        public static MessageTag DisplayChannelId { get; private set; }
        public static MessageTag ImageIndex { get; private set; }

        public static MessageTag GetImageSuccess { get; private set; }
        public static MessageTag GetImagesSuccess { get; private set; }
        public static MessageTag Image { get; private set; }
        public static MessageTag Images { get; private set; }
        public static MessageTag GetImages { get; private set; }

        public static MessageTag Requests { get; private set; }

        public static MessageTag CreateDisplayChannel { get; private set; }
        public static MessageTag CreateDisplayChannelSuccess { get; private set; }
        public static MessageTag CloseDisplayChannel { get; private set; }

        public static MessageTag DataType { get; private set; }
        public static MessageTag FileToken { get; private set; }
        public static MessageTag ImageCount { get; private set; }
        public static MessageTag BasicData { get; private set; }
    }
}
