/*
 * Holds per-probe application settings and computes which of them changed. A caller can keep a
 * Clone of a ProbeSettingInfo before edits, then call GetModifiedSettingInfo on the edited copy,
 * passing the clone, to get only the changed applications. ProbeApplicationSettingInfo adds the
 * active probe and application and two numeric limits, and each class writes its members into a
 * SerializationInfo under the property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    public class ProbeApplicationSettingInfo : ISerializable
    {
        public List<ProbeSettingInfo> Probes { get; set; }
        public string ActiveProbe { get; set; }
        public string ActiveApplication { get; set; }

        public int MaxNumberForApplication { get; set; }

        public int MaxNumberForApplicationOfUserDefine { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Probes", Probes);
            info.AddValue("ActiveProbe", ActiveProbe);
            info.AddValue("ActiveApplication", ActiveApplication);
            info.AddValue("MaxNumberForApplication", MaxNumberForApplication);
            info.AddValue("MaxNumberForApplicationOfUserDefine", MaxNumberForApplicationOfUserDefine);
        }
    }

    [Serializable]
    public class ProbeSettingInfo : ISerializable
    {
        public string Name { get; set; }

        public List<ApplicationSettingInfo> Applications { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("Applications", Applications);
        }

        /// <summary>
        /// Makes a deep copy by cloning each application, so later edits to the copy leave this
        /// instance's list and entries untouched; Applications must not be null.
        /// </summary>
        public ProbeSettingInfo Clone()
        {
            return new ProbeSettingInfo
            {
                Name = Name,
                Applications = Applications.Select(a => a.Clone()).ToList()
            };
        }

        /// <summary>
        /// Returns a new probe with the same name whose list holds only this probe's applications
        /// that are missing from, or differ in, the compared probe, matched by Id. The returned
        /// entries are the same objects, not copies, and applications present only in the compared
        /// probe are ignored.
        /// </summary>
        public ProbeSettingInfo GetModifiedSettingInfo(ProbeSettingInfo compareProbeSettingInfo)
        {
            var differenceProbeSettingInfo = new ProbeSettingInfo
            {
                Name = Name
            };
            var applications = new List<ApplicationSettingInfo>();
            foreach (var applicationInfo in Applications)
            {
                // An Id absent from the compared list yields null here, which IsModified counts as
                // a change, so newly added applications are always included.
                var applicationSettingInfo =
                    compareProbeSettingInfo.Applications.FirstOrDefault(a => a.Id == applicationInfo.Id);
                if (applicationInfo.IsModified(applicationSettingInfo))
                {
                    applications.Add(applicationInfo);
                }
            }

            differenceProbeSettingInfo.Applications = applications;
            return differenceProbeSettingInfo;
        }
    }

    [Serializable]
    public class ApplicationSettingInfo : ISerializable
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool IsPreferred { get; set; }

        public bool IsUserDefined { get; set; }

        public bool IsHidden { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Id", Id);
            info.AddValue("Name", Name);
            info.AddValue("IsPreferred", IsPreferred);
            info.AddValue("IsUserDefined", IsUserDefined);
            info.AddValue("IsHidden", IsHidden);
        }

        public ApplicationSettingInfo Clone()
        {
            return new ApplicationSettingInfo
            {
                Id = Id,
                Name = Name,
                IsPreferred = IsPreferred,
                IsUserDefined = IsUserDefined,
                IsHidden = IsHidden
            };
        }

        /// <summary>
        /// Compares only Name, IsPreferred and IsHidden. An entry that differs only in
        /// IsUserDefined counts as unmodified, as does one with the same Id whose three compared
        /// values match.
        /// </summary>
        public bool IsModified(ApplicationSettingInfo compareApplicationSettingInfo)
        {
            return compareApplicationSettingInfo == null ||
                   Name != compareApplicationSettingInfo.Name ||
                   IsPreferred != compareApplicationSettingInfo.IsPreferred ||
                   IsHidden != compareApplicationSettingInfo.IsHidden;
        }
    }

}
