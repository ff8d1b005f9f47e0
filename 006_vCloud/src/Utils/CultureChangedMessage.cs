/*
 * Carries the culture chosen by a language change, built either from a culture name or from an
 * existing CultureInfo.
 */
using System.Globalization;

namespace vCloud.Utils
{
    public class CultureChangedMessage

    {
        public CultureInfo NewCultureInfo { get; private set; }

        public CultureChangedMessage(string lngName)
            : this(new CultureInfo(lngName))
        {
        }

        public CultureChangedMessage(CultureInfo newCultureInfo)
        {
            NewCultureInfo = newCultureInfo;
        }
    }
}
