/*
 * Button command that also exposes bytes for an image, loaded by name on first read and cached
 * after that.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    public class ImageCommand : ButtonCommand
    {
        private byte[] _imageBytes;

        private readonly string _imageName;

        public ImageCommand(string imageName, Action<object> executeAction, string description = "", Func<object, bool> canExecuteFunc = null) : base(executeAction, description, canExecuteFunc)
        {
            _imageName = imageName;
        }

        /// <summary>
        /// The second argument is passed as false. If the helper returns null, nothing is cached
        /// and the next read calls it again.
        /// </summary>
        public byte[] ImageBytes => _imageBytes ?? (_imageBytes = LoadImageHelper.LoadImageBytes(_imageName, false));
    }
}
