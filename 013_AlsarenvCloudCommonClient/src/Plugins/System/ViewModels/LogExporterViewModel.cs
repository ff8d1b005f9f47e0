/*
 * Modal page for exporting logs; it only relabels the inherited submit command with the translated
 * ExportLog text.
 */
using System;
using System.Net.NetworkInformation;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	public class LogExporterViewModel : ModalPageViewModel, ILogExporterViewModel, IPageViewModel, IViewModel, IDisposable
	{
		public LogExporterViewModel()
		{
			this.SubmitCommand.Description = TranslateHelper.Translate("ExportLog");
		}
	}
}
