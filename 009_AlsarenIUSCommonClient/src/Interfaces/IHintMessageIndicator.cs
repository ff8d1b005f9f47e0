/*
 * Contract for showing a short hint message to the user.
 */
namespace Alsaren.IUS.Common.Client.Interfaces
{
    public interface IHintMessageIndicator
    {
        void Show(string message);
    }
}
