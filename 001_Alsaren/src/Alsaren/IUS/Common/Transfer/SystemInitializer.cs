/*
 * Creates the system tags and registers them once per process so that incoming messages using them
 * can be decoded.
 */
namespace Alsaren.IUS.Common.Transfer
{
    public class SystemInitializer
    {
        private static bool _registerd = false;

        /// <summary>
        /// 初始化和类型
        /// </summary>
        public static void Initialize()
        {
            // SystemTags must be created before Register runs, or RegisterTag would receive null
            // tags.
            SystemTags.Initialize();
            Register();
        }

        public static void Register()
        {
            // Later calls do nothing. If another tag already holds one of these ids, that tag
            // stays registered, and decoded messages carry it instead of the SystemTags instance.
            if (!_registerd)
            {
                MessageTag.RegisterTag(SystemTags.Result);
                MessageTag.RegisterTag(SystemTags.ResultCode);
                MessageTag.RegisterTag(SystemTags.TransferMessage);
                MessageTag.RegisterTag(SystemTags.TransferTokenId);
                MessageTag.RegisterTag(SystemTags.TransferData);
                MessageTag.RegisterTag(SystemTags.SequenceMessage);
                MessageTag.RegisterTag(SystemTags.SequenceCount);
                MessageTag.RegisterTag(SystemTags.SequenceIndex);
                MessageTag.RegisterTag(SystemTags.SequenceData);
                MessageTag.RegisterTag(SystemTags.EchoToken);
                MessageTag.RegisterTag(SystemTags.Echo);
                MessageTag.RegisterTag(SystemTags.EchoResult);
                MessageTag.RegisterTag(SystemTags.AccountBaseId);

                _registerd = true;
            }
        }
    }
}
