/*
 * Prepares the built-in system tags for use by first creating them and then registering each one
 * with MessageTag.
 */
namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// The initializer for system tags.
    /// </summary>
    public class SystemInitializer
    {
        /// <summary>
        /// Set only after all fourteen tags are registered, so later calls to Register do nothing.
        /// </summary>
        private static bool _registerd;

        /// <summary>
        /// Initialize and register all of system tags.
        /// </summary>
        public static void Initialize()
        {
            // The order matters: the SystemTags properties stay null until SystemTags.Initialize
            // runs, so calling Register first would pass null tags to RegisterTag.
            SystemTags.Initialize();
            Register();
        }

        /// <summary>
        /// Register all of system tags.
        /// </summary>
        public static void Register()
        {
            if (!_registerd)
            {
                // The list mirrors every SystemTagId member, fourteen in all.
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
                MessageTag.RegisterTag(SystemTags.Version);
                MessageTag.RegisterTag(SystemTags.AccountBaseId);

                _registerd = true;
            }
        }
    }
}
