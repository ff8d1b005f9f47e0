namespace Alsaren.IUS.Common.Client.ViewModels
{
    /// <summary>
    /// How a message box button is drawn.
    /// </summary>
    public enum ButtonStyle
    {
        Default,
        Cancel
    }
}
