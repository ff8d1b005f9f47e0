/*
 * Saves front page images and videos as files in the account's FrontPage folder and reads them
 * back by file name, while listing all items is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
	internal class FrontPageStorage : StorageBase
	{
		private string _folder;
		protected override bool IsOnCloudStorage => true;
		public override string GetRootPath => _folder;
		
		protected override void OnInitialize()
		{
			_folder = Path.Combine(PlatformManager.AccountIdFolder, "FrontPage");
			CreateFolderIfNotExist(_folder);
		}

		public override void Store<T>(T model)
		{
			var frontPageModel = model as FrontPageImageData;
			if (frontPageModel != null)
			{
				byte[] image = frontPageModel.ImageDatas;
				// Videos get .mp4 appended while images keep the bare Id, so Get must be given
				// "id.mp4" to find a video saved under "id".
				string extension = frontPageModel.IsVideo ? ".mp4" : string.Empty;
				var path = Path.Combine(_folder, frontPageModel.Id) + extension;
				// Path is set even when no bytes are given, pointing at where the file would be.
				frontPageModel.Path = path;
				if (image != null && image.Any())
				{
					FileHelper.SaveFile(path, image);
				}
			}
		}

		public override T Get<T>(string key)
		{
			if (typeof(T) == typeof(FrontPageImageData))
			{
				var path = Path.Combine(_folder, key);
				if (File.Exists(path))
				{
					byte[] bites = File.ReadAllBytes(path);
					return new FrontPageImageData() { Id = key, ImageDatas = bites , Path = path} as T;
				}
			}

			// Missing files and other types give null.
			return default;
		}

		public override IEnumerable<T> GetAll<T>()
		{
			throw new NotSupportedException();
		}
	}
}
