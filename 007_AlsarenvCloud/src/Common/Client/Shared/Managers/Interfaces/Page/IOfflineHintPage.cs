/*
 * Page with a settable flag that controls showing an offline hint.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Page
{
    internal interface IOfflineHintPage
    {
        bool ShowOfflineHint { get; set; }
    }
}
