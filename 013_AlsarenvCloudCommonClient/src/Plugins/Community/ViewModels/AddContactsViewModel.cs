/*
 * Declares an internal view model that adds nothing to ViewModel: it has no fields, properties,
 * commands or event handlers, so all its state and behaviour come from the base class.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Plugins.Community.Models;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.IUS.Common.Log;
using System.Timers;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using SizeF = System.Drawing.SizeF;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using System.Drawing;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// 添加联系人至会诊室；
    /// </summary>
    class AddContactsViewModel: ViewModel
    {
        /// <summary>
        /// Takes no arguments, fetches no managers and sets no state, so creating one has no effect
        /// beyond the base constructor.
        /// </summary>
        public AddContactsViewModel() { }


    }
}
