/*
 * Holds a terminal's identity, versions, status and remarks, and decides whether its app version
 * supports remote maintenance. Both IsValid methods call CheckVersion with a minimum minor version
 * of 8 or 9. As a side effect, CheckVersion stores MainVersion, the text of AppVersion before the
 * first '|'. TerminalName and DisplayName build user-facing names from Description, Name,
 * IsSonopost and RemarkInfo.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class TerminalDetail
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Model { get; set; }

        /// <summary>
        /// Terminal type that patches are matched on (PatchInfo.TerminalType).
        /// </summary>
        public string Type { get; set; }

        public string AppVersion { get; set; }

        public string OsVersion { get; set; }

        public TerminalStatus Status { get; set; }

        public string OrganizationDescription { get; set; }

        public bool IsConnected { get; set; }
        public string MainVersion { get; private set; }

        public string SerialNumber { get; private set; }

        //修复指令版本
        public SonopostVersonEnum SonopostVerson { get; set; }

        public bool IsSonopost { get; private set; }

        public string TerminalName
        {
            get
            {
                // A non-empty Description takes precedence over Name, and a SonoPost terminal gets
                // a translated suffix in parentheses.
                return (string.IsNullOrEmpty(Description) ? Name : Description) + (IsSonopost ? "(" + TranslateHelper.Translate("SonoPost") + ")" : "");
            }
        }

        public string DisplayName
        {
            get
            {
                // RemarkInfo must not be null here. A remark with no filled fields gives an empty
                // string, so the name falls back to TerminalName.
                return string.IsNullOrEmpty(RemarkInfo.DisplayName) ? TerminalName : RemarkInfo.DisplayName;
            }
        }

        public TerminalRemark RemarkInfo { get; set; }

        public TerminalDetail(string id,
            string name,
            string description,
            TerminalStatus status,
            string organizationDescription,
            string appVersion,
            string model,
            string osVersion,
            bool isSonopost,
            TerminalRemark remarkInfo,
            string serialNumber = null,
            SonopostVersonEnum sonopostVerson = default(SonopostVersonEnum))
        {
            Id = id;
            Name = name;
            Description = description;
            Status = status;
            OrganizationDescription = organizationDescription;
            AppVersion = appVersion;
            Model = model;
            OsVersion = osVersion;
            IsSonopost = isSonopost;
            RemarkInfo = remarkInfo;
            SerialNumber = serialNumber;
            SonopostVerson = sonopostVerson;
        }
        /// <summary>
        /// 判断机器是否符合远程维护的基本要求
        /// 1.1.8及以上版本机器支持远程维护
        /// </summary>
        /// <returns></returns>
        public bool IsValidForRemoteMaintain()
        {
            return CheckVersion(8);
        }

        /// <summary>
        /// 判断机器是否符合远程维护Script Engine的基本要求
        /// 1.1.9及以上版本机器支持远程维护Script Engine
        /// </summary>
        /// <returns></returns>
        public bool IsValidForScriptEngineRemoteMaintain()
        {
            return CheckVersion(9);
        }

        /// <summary>
        /// Returns false for an empty AppVersion, true for trunk builds, and otherwise applies
        /// separate rules for four-part and three-part versions.
        /// </summary>
        private bool CheckVersion(int miniMinorVersion)
        {
            if (string.IsNullOrEmpty(AppVersion))
            {
                return false;
            }

            var version = AppVersion;
            // MainVersion stays null until CheckVersion runs with a non-empty AppVersion.
            MainVersion = version.Split('|')[0];

            if (MainVersion.Contains("trunk") || MainVersion.Contains("Trunk"))
            {
                return true;
            }
            var versionArr = MainVersion.Split('.');
            // For four-part versions, the check with 9 always fails. Otherwise a.b.c scores
            // a*100+b*10+c and must exceed 168, and unparsable parts count as 0. For example,
            // 1.6.9.x scores 169 and passes, while 1.6.8.x scores 168 and fails.
            if (versionArr.Length == 4)
            {
                if (miniMinorVersion == 9)
                {
                    return false;
                }
                int.TryParse(versionArr[0], out int firstVersion);
                int.TryParse(versionArr[1], out int secondVersion);
                int.TryParse(versionArr[2], out int thridVersion);
                return firstVersion * 100 + secondVersion * 10 + thridVersion > 168;
            }
            if (versionArr.Length != 3)
            {
                return false;
            }

            // Major and minor must parse as integers, or the version is rejected.
            if (!int.TryParse(versionArr[0], out int majorVersion) || !int.TryParse(versionArr[1], out int minorVersion))
            {
                return false;
            }

            // For example, with minimum 8, 0.9.1 and 1.7.5 fail, while 1.8.0 and 2.0.0 go on.
            if (majorVersion < 1 || (majorVersion == 1 && minorVersion < miniMinorVersion))
            {
                return false;
            }

            // A build such as "12(x)" or "12_x" falls back to the digits before the first '(', '_'
            // or space. If that also fails, the build is 0.
            if (!int.TryParse(versionArr[2], out int buildVersion))
            {

                int.TryParse(versionArr[2].Split('(', '_', ' ')[0], out buildVersion);
            }

            // Only a negative build at exactly 1.<minimum> fails here, so any other version
            // reaching this line passes.
            return !(majorVersion == 1 && minorVersion == miniMinorVersion && buildVersion < 0);
        }
    }
}
