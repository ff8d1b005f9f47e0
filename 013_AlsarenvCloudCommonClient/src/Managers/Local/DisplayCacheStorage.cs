/*
 * Reserves the account's DisplayCache folder and reports it as the root path, while reading and
 * storing models through this class throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
	internal class DisplayCacheStorage : StorageBase
	{
		private string _storageFolder;
		public override string GetRootPath => _storageFolder;
		protected override bool IsOnCloudStorage => true;

		/// <summary>
		/// The folder is set up in the constructor rather than in OnInitialize, so
		/// PlatformManager.AccountIdFolder must already be available when the instance is created.
		/// </summary>
		internal DisplayCacheStorage()
		{
			_storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "DisplayCache");
			CreateFolderIfNotExist(_storageFolder);
		}

		public override T Get<T>(string key)
		{
			throw new NotSupportedException();
		}

		public override IEnumerable<T> GetAll<T>()
		{
			throw new NotSupportedException();
		}

		public override void Store<T>(T model)
		{
			throw new NotSupportedException();
		}
	}
}
