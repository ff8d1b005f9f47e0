/*
 * String constants for the two login page opening modes.
 */
namespace vCloud.Utils.Types
{
    public struct LoginPageOpeningMode
    {
        public const string Normal = "normal";

        public const string DisplayCredentialsIfExist = "displayCredentialsIfExist";
    }
}
