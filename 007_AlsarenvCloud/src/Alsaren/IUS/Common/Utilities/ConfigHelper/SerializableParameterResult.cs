/*
 * Pairs a parser's success flag with its parsed value, left unset on failure.
 */
namespace Alsaren.IUS.Common.Utilities.ConfigHelper
{
    public class SerializableParameterResult
    {
        public bool IsSuccess { get; set; }
        public object ResultValue { get; set; }
    }
}
