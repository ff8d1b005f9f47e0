/*
 * Specializes the shared login and logoff requests for after-sales users. Each subclass keeps the
 * base message tag and sets Type to LoginType.AfterSalesUser in its constructor, so a new instance
 * carries that type unless Type is set again later.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using System;
    using Alsaren.IUS.Common.Transfer;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using Alsaren.vCloud.Protocol.Messages.Login;

    [MessageClass(LoginTagId.Login)]
    class AfterSalesLoginRequest : Alsaren.vCloud.Protocol.Messages.Login.LoginRequest
    {
        public AfterSalesLoginRequest()
        {
            this.Type = LoginType.AfterSalesUser;
        }
    }

    [MessageClass(LoginTagId.Logoff)]
    class AfterSalesLogoffRequest : Alsaren.vCloud.Protocol.Messages.Login.LogoffRequest
    {
        public AfterSalesLogoffRequest()
        {
            this.Type = LoginType.AfterSalesUser;
        }
    }
}
