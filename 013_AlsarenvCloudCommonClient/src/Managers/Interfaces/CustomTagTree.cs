using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// A report label of the server label tree with its shown children.
    /// </summary>
    public class CustomTagTree
    {
        public string Name { get; set; }
        public CustomTagEnumeration LabelType { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public DateTime CreateTime { get; set; }
        public bool IsShow { get; set; }
        public List<CustomTagTree> Children { get; set; } = new List<CustomTagTree>();
    }
}
