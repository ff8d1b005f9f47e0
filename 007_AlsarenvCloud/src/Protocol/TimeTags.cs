/*
 * Holds the three shared tags for the server time exchange, built once by InitializeTags behind
 * the _initialized flag and null before that call. The properties are typed as MessageTag though
 * each is created as a TimeTag; CurrentServerDateTime carries a DateTime value.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    internal class TimeTags
    {
        private static bool _initialized;

        public static MessageTag GetServerTime { get; private set; }
        public static MessageTag GetServerTimeSuccess { get; private set; }
        public static MessageTag CurrentServerDateTime { get; private set; }

        internal static void InitializeTags()
        {
            if (!_initialized)
            {
                GetServerTime = new TimeTag(TimeTagId.GetServerTime, TransferType.Dictionary);
                GetServerTimeSuccess = new TimeTag(TimeTagId.GetServerTimeSuccess, TransferType.Dictionary);
                CurrentServerDateTime = new TimeTag(TimeTagId.CurrentServerDateTime, TransferType.DateTime);
                _initialized = true;
            }
        }
    }
}
