/*
 * Event data type derived from EventArgs that carries no values of its own.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    public class PrintEventArgs: EventArgs
    {

    }
}
