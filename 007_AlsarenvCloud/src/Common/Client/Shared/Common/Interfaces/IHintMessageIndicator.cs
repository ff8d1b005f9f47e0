/*
 * Shows a short hint message text to the user.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IHintMessageIndicator
    {
        void Show(string message);
    }
}
