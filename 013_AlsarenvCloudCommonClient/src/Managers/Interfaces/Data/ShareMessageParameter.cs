/*
 * Abstract base for share messages. Subclasses pass their text and their fixed ShareType through
 * the protected constructor.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public abstract class ShareMessageParameter : IShareMessageParameter
    {
        public string TextMessage { get; }

        public ShareType ShareType { get; }

        protected ShareMessageParameter(string textMessage, ShareType shareType)
        {
            TextMessage = textMessage;
            ShareType = shareType;
        }
    }
}
