namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Chooses how the layout reacts when the on-screen keyboard appears: pan, resize, or nothing.
    /// </summary>
    public enum SoftInputMode
    {
        Pan,
        Resize,
        Nothing,
        // Members the client logic (013) uses.
        Adjust,
        AdjustNone,
        AdjustNothing,
        AdjustPan,
        AdjustResize,
        Default,
        SoftInputAdjustNothing,
        SoftInputAdjustResize,
    }
}
