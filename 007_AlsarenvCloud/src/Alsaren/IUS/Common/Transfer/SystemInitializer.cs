/*
 * Sets up the transfer layer's system tags in a fixed order: SystemTags.Initialize creates the tag
 * objects, then Register passes each one to MessageTag.RegisterTag once per process.
 */
namespace Alsaren.IUS.Common.Transfer
{
    public class SystemInitializer
    {
        /// <summary>
        /// Mark whether already registered.
        /// </summary>
        private static bool _registerd;

        /// <summary>
        /// Initialize system tags.
        /// </summary>
        public static void Initialize()
        {
            // This order matters. Calling Register alone first would pass still-null tag
            // properties to RegisterTag, and the flag would then block a later real registration.
            SystemTags.Initialize();
            Register();
        }

        public static void Register()
        {
            // Repeated calls do nothing after the first complete registration.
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
                // Set only after all twelve tags are registered, so an exception partway through
                // leaves it false.
                _registerd = true;
            }
        }
    }
}
