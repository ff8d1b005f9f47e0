/*
 * Wraps a string-to-string dictionary; the constructor stores the given reference, so later
 * changes to it show through Data.
 */
using System.Collections.Generic;

namespace DisplayPlugin.Managers.Interfaces.Data
{
    public class DisplayVidExtendedData
    {
        public Dictionary<string, string> Data { get; set; }
        
        public DisplayVidExtendedData(Dictionary<string, string> data)
        {
            Data = data;
        }
    }
}
