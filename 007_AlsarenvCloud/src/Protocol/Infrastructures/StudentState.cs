/*
 * Student speaking state: normal, or barred from speaking.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures
{
    public enum StudentState
    {
        Normal,

        NoSpeaking
    }
}
