/*
 * IsCancelledNotification decides whether a notification type id is one of a fixed set of twelve
 * codes. It compares the whole string exactly, so "47" matches but "047" or " 47" return false. A
 * null argument matches no case and also returns false, since a switch on a null string takes no
 * case label.
 */
namespace vCloud.Utils.Types
{
    public static class CancelNotificationTypes
    {

        public static bool IsCancelledNotification(string type)
        {
            // Every listed case returns true, so the order of the cases does not affect the
            // result.
            switch (type)
            {
                case "47":
                    return true;
                case "108":
                    return true;
                case "109":
                    return true;
                case "110":
                    return true;
                case "105":
                    return true;
                case "51":
                    return true;
                case "30":
                    return true;
                case "32":
                    return true;
                case "102":
                    return true;
                case "55":
                    return true;
                case "132":
                    return true;
                case "42":
                    return true;
            }

            return false;
        }
    }
}
