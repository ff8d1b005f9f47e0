/*
 * Plain data holder for a video category's identifier, name and creation time, all freely
 * settable.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.Models
{
    public class VideoCategory
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public DateTime CreateTime { get; set; }
    }
}
