/*
 * Holds red, green and blue integer channels and writes them into a SerializationInfo under their
 * property names.
 */
using System;
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    public class MonitorRGBInfo
	{
		public int Red { get; set; }

		public int Green { get; set; }

		public int Blue { get; set; }

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Red", Red);
			info.AddValue("Green", Green);
			info.AddValue("Blue", Blue);
		}
    }
}
