/*
 * Keeps terminal images as PNG files in a flat TerminalImage folder under the account folder, one
 * file per image. The Id is the only key: Store writes <Id>.png, Get and Delete(string) rebuild
 * that path, and GetAll turns each file back into an item by dropping the extension. OnInitialize
 * creates the folder, so it has to run before the other methods.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class TerminalImageStorage : StorageBase
    {
        private string _termianlImageFolder;

        private const string ImageExtension = ".png";

        protected override void OnInitialize()
        {
            _termianlImageFolder = Path.Combine(PlatformManager.AccountIdFolder, "TerminalImage");
            CreateFolderIfNotExist(_termianlImageFolder);
        }

        public override void Store<T>(T model)
        {
            if (model is TerminalImageData terminalImageData)
            {
                var filePath = Path.Combine(_termianlImageFolder, terminalImageData.Id + ImageExtension);
                var fileData = terminalImageData.ImageDatas;

                // Unlike the remote images in ReportStorage, there is no existence check, so a
                // file that already exists for this Id is passed to SaveFile again.
                FileHelper.SaveFile(filePath, fileData);
                return;
            }
        }

        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(TerminalImageData))
            {
                var filePath = Path.Combine(_termianlImageFolder, key + ImageExtension);
                // A missing file returns null. Only this path sets FilePath on the result.
                if (File.Exists(filePath))
                {
                    var fileBytes = File.ReadAllBytes(filePath);

                    var remoteImage = new TerminalImageData()
                    {
                        Id = key,
                        ImageDatas = fileBytes,
                        FilePath = filePath
                    };

                    return remoteImage as T;
                }
            }

            return default(T);
        }

        public override void Delete<T>(string id)
        {
            if (typeof(T) == typeof(TerminalImageData))
            {
                var filePath = Path.Combine(_termianlImageFolder, id + ImageExtension);
                // Deleting an image that is absent does nothing.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }

        public override IEnumerable<T> GetAll<T>()
        {
            var imageFiles = GetFilesByPath(_termianlImageFolder);
            var resultImgs = new List<TerminalImageData>();

            // Every file in the folder is read, whatever its extension, and FilePath is left unset
            // on these items.
            foreach (var imgFile in imageFiles)
            {
                var fileBytes = File.ReadAllBytes(imgFile.FullName);

                var terminalImageData = new TerminalImageData()
                {
                    Id = Path.GetFileNameWithoutExtension(imgFile.FullName),
                    ImageDatas = fileBytes
                };

                resultImgs.Add(terminalImageData);
            }

            // For a T that a list of TerminalImageData can't be viewed as, this cast gives null.
            return resultImgs as IEnumerable<T>;
        }
    }
}
