namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    /// <summary>
    /// VideoInputDevice is 0 and is the default source.
    /// </summary>
    public enum LiveDataSourceType
    {
        VideoInputDevice,

        TerminalLive
    }
}
