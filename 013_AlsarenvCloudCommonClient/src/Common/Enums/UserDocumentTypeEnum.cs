/*
 * Kinds of user document; UnKnown is value zero, so it is the default.
 */
namespace Alsaren.vCloud.Common.Client.Common.Enums
{
    public enum UserDocumentTypeEnum
    {
        UnKnown,

        UsageProtocol,

        PrivacyPolicy
    }
}
