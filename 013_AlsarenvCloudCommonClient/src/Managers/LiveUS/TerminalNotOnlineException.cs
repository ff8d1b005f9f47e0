/*
 * Signals an offline terminal; LiveUSManager.GetTerminalLiveInfo catches it to show a hint.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    class TerminalNotOnlineException:Exception
    {
        public TerminalNotOnlineException():base()
        {
       
        }
    }
}
