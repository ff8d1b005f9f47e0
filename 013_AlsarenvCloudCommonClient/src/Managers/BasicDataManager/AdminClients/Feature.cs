/*
 * Plain data holder for a feature: name, description, default flag, identifier and creation time,
 * with no logic.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
	public class Feature : IFeature
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public bool IsDefault { get; set; }
		public string Id { get; set; }
		public DateTime CreateTime { get; set; }

	}
}
