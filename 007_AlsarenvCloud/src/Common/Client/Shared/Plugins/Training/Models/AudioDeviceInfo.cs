/*
 * Immutable pair of an audio device's identifier and display name, both set once by the
 * constructor.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Training.Models
{
    public class AudioDeviceInfo
    {
        public string Id { get; }
        public string Name{get;}

        public AudioDeviceInfo(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
