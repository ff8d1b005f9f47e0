/*
 * SmartClassMenu holds a redirect URL and a menu list. RedirectSmartClassResult wraps that menu
 * with the operation message, code and success flag.
 */
namespace vCloud.Utils.Results
{
    public class SmartClassMenu
    {
        public string redirectUrl { get; set; }

        /// <summary>
        /// Typed as object, so menuList holds whatever shape it is given without any typed access.
        /// </summary>
        public object menuList { get; set; }
    }

    public class RedirectSmartClassResult
    {
        public string operationMessage
        {
            get;
            set;
        }

        public int operationCode
        {
            get;
            set;
        }

        public bool success
        {
            get;
            set;
        }

        public SmartClassMenu smartClassMenu
        {
            get;
            set;
        }
    }
}
