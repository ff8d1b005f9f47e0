/*
 * Static checks for mobile number and email text formats, and for two password entries being
 * equal.
 */
#region

using System;
using System.Text.RegularExpressions;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
   public class TextValidator
   {
       public static bool IsMobile(string text)
       {
           // Only the end is anchored, so any text ending in 1, two digits and eight more digits
           // matches, e.g. 13812345678.
           var pattern = "(((1[0-9]{2}))+\\d{8})$";
           return Regex.IsMatch(text, pattern);
       }

       public static bool IsEmail(string text)
       {
           var pattern = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
           return Regex.IsMatch(text, pattern);
       }

       public static bool IsPasswordMatch(string password,string confirm)
       {
           return string.Equals(password, confirm);
       }
   }
}
