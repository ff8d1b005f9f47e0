/*
 * BaseResult carries an operation's message, numeric code and success flag.
 */
namespace vCloud.Utils.Results
{
    public class BaseResult
    {
        public string operationMessage { get; set; }
        public int operationCode { get; set; }
        public bool success { get; set; }
    }
}
