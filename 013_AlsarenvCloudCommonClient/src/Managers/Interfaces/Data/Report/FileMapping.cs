/*
 * Data-contract list that maps image names to tokens. A new FileMapping starts with an empty list,
 * and each ImageTokenMapping takes its name and token through its constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    [DataContract]
    public class ImageTokenMapping
    {
        [DataMember]
        public string ImageName { get; set; }
        [DataMember]
        public string Token { get; set; }

        public ImageTokenMapping(string imageName, string token)
        {
            ImageName = imageName;
            Token = token;
        }
    }

    [DataContract]
    public class FileMapping
    {
        [DataMember]
        public List<ImageTokenMapping> ImageTokenMapping { get; set; }
        
        public FileMapping()
        {
            ImageTokenMapping = new List<ImageTokenMapping>();
        }
    }
}
