/*
 * Holds a process-wide token in a static field shared by all callers.
 */
namespace vCloud.Droid
{
    public class Global
    {
        public static string Token;
    }
}
