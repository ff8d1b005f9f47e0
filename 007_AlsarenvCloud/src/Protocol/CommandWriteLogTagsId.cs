namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tags for command log writing.
    /// This block starts at 330001; members after the first count on by one,
    /// so new tags are appended at the end only.
    /// </summary>
    internal enum CommandWriteLogTagsId
    {
        Command = 330001,
        CommandWriteLogRequest,
        ServiceIdName,
    }
}
