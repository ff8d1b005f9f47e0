/*
 * AuthInfoResult is an operation response: a message, a numeric code and a success flag, plus an
 * AuthInfo block. It declares those three fields itself rather than inheriting BaseResult.
 * AuthInfo gathers the base URLs of many separate services alongside a cookie value. Callers read
 * whichever address they need from it.
 */
namespace vCloud.Utils.Results
{
    public class AuthInfoResult
    {
        public string operationMessage { get; set; }
        public int operationCode { get; set; }
        public bool success { get; set; }
        public AuthInfo authInfo { get; set; }

        /// <summary>
        /// Nested AuthInfo: every member is a string; all but userCookie hold URLs.
        /// </summary>
        public class AuthInfo
        {
            public string frontEndUrl { get; set; }
            public string examSystemUrl { get; set; }
            public string fileServerUrl { get; set; }
            public string siteUrl { get; set; }
            public string ispUrl { get; set; }
            public string schoolSystemUrl { get; set; }
            public string questionEditorUrl { get; set; }
            public string newFrontEndUrl { get; set; }
            public string newExamSystemUrl { get; set; }
            public string newReportingSystemUrl { get; set; }
            public string ecosystemUrl { get; set; }
            public string contentSystemUrl { get; set; }
            /// <summary>
            /// userCookie is the one member that is not a URL.
            /// </summary>
            public string userCookie { get; set; }
            public string ecosystemPlayerUrl { get; set; }
            public string examPreviewUrl { get; set; }
            public string vcollabPlayerUrl { get; set; }
            public string vNotifyApiUrl { get; set; }
            public string kapiServiceUrl { get; set; }
        }
    }
}
