namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// One size of a terminal cover image.
    /// </summary>
    public class TerminalCoverImageItem
    {
        public CoverIamgeType IamgeType { get; }
        public byte[] ImageData { get; }
        public TerminalCoverImageItem(CoverIamgeType iamgeType, byte[] imageData)
        {
            IamgeType = iamgeType;
            ImageData = imageData;
        }
    }
}
