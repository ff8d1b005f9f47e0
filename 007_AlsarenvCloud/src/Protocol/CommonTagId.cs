namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tags for fields shared by several parts of the protocol (account, organisation, terminal).
    /// This block starts at 100001; members after the first count on by one,
    /// so new tags are appended at the end only.
    /// </summary>
    internal enum CommonTagId
    {
        Description = 100001,
        AccountId,
        AccountName,
        ClientAccountMessage,
        GetUpgradeUrlRequest,
        GetUpgradeUrlResult,
        IsShared,
        LoginSource,
        OrganizationDescription,
        OrganizationId,
        OrganizationInfo,
        OrganizationName,
        SessionId,
        TerminalDescription,
        TerminalId,
        TerminalInfo,
        TerminalName,
        UpgradeUrl,
    }
}
