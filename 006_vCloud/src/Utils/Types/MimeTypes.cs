/*
 * MimeTypes maps file extensions to MIME type strings through read-only instance properties, one
 * per extension. Each getter returns a fixed literal, so callers need an instance to read them.
 */
namespace vCloud.Utils.Types
{
    public class MimeTypes
    {

        public string png { get { return "image/png"; } }
        public string docx { get { return "application/vnd.openxmlformats-officedocument.wordprocessingml.document"; } }
        /// <summary>
        /// doc maps to "application/word", which is the string returned for .doc files.
        /// </summary>
        public string doc { get { return "application/word"; } }
        public string csv { get { return "text/csv"; } }
        public string txt { get { return "text/plain"; } }
        public string mp3 { get { return "audio/mpeg"; } }
        public string jpeg { get { return "image/jpeg"; } }
        public string pdf { get { return "application/pdf"; } }
        public string xls { get { return "application/vnd.ms-excel"; } }
        public string xlsx { get { return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"; } }
    }
}
