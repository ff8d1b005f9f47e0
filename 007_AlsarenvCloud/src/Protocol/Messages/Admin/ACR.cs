using System;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// Result codes of the admin requests the client's admin managers check
    /// (013's AdminClient / UserManager). ResultCode.Success is the common OK code;
    /// ACR's failures take codes from their own range below the client CCR codes.
    /// </summary>
    public static class ResultCode
    {
        public const int Success = OKResult.Code;
    }

    public static class ACR
    {
        private const int Base = Int32.MinValue + 0x10000;

        /// <summary>The user cannot be changed while assigned to a class.</summary>
        public static ErrorResult UserHasAssignedToClass { get; } = new ErrorResult(Base + 1, "The user has been assigned to a class.");
    }
}
