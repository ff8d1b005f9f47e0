/*
 * Extension method that returns the last non-empty '/' segment of a token, so "a/b/c" gives "c".
 * Blank tokens, tokens without '/', and tokens with a single segment such as "a/" come back
 * unchanged.
 */
using Alsaren.vCloud.Protocol.Infrastructures;


namespace Alsaren.vCloud.Common.Storage
{
    public static class TokenConvertHelper
    {
        public static string GetFileTokenValue(this string token)
        {
            if (!string.IsNullOrWhiteSpace(token) && token.IndexOf("/") > -1)
            {
                string[] fileIdTokenArray = token.Split(new string[] { "/" }, System.StringSplitOptions.RemoveEmptyEntries);
                int fileIdTokenArrayLength = fileIdTokenArray.Length;
                if (fileIdTokenArrayLength > 1)
                {
                    return fileIdTokenArray[fileIdTokenArrayLength - 1];
                }
            }
            return token;
        }
    }
}
