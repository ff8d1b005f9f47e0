/*
 * A whiteboard modal page whose only added behavior is on disposal. It first raises the close
 * request, then logs the disposal, then runs the base disposal.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class WhiteboardViewModel : ModalPageViewModel, IWhiteboardViewModel
    {
        protected override void DoDispose()
        {
            OnClosedRequest();
            Logger.WriteLineInfo("WhiteboardViewModel DoDispose");
            base.DoDispose();
        }
    }
}
