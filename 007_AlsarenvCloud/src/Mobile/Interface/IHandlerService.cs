namespace Alsaren.vCloud.Mobile.Interface
{
    /// <summary>
    /// Hands a message to the UI thread of the device: what 1 shows a busy popup with the text
    /// msg, what 2 closes the popup of that text.
    /// </summary>
    public interface IHandlerService
    {
        void SendCustomMessage(int what, string msg);
    }
}
