/*
 * Describes a hospital with its id, name and the hospitals above and below it, all get-only after
 * construction. The two-argument constructor gives empty superior and lower lists. The
 * four-argument constructor keeps the given sequences as they are, so a null stays null and later
 * changes to a passed list show through.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class HospitalInfo : LocalDbModelBase
    {
        /// <summary>
        /// 医院Id
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// 医院姓名
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// 上级医院
        /// </summary>
        public IEnumerable<HospitalInfo> SuperiorHospitals { get; }

        /// <summary>
        /// 下级医院
        /// </summary>
        public IEnumerable<HospitalInfo> LowerHospitals { get; }


        /// <summary>
        /// 新建一个医院
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="name">医院名</param>
        public HospitalInfo(string id, string name)
        {
            this.Id = id;
            this.Name = name;
            // Empty lists rather than null, so enumerating the relations of a hospital built
            // without them needs no null check.
            this.SuperiorHospitals = new List<HospitalInfo>();
            this.LowerHospitals = new List<HospitalInfo>();
        }

        /// <summary>
        /// 新建一个带有上下级关系的医院
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="name">医院名</param>
        /// <param name="superiorHospitals">上级医院</param>
        /// <param name="lowerHospitals">下级医院</param>
        public HospitalInfo(string id, string name, IEnumerable<HospitalInfo> superiorHospitals, IEnumerable<HospitalInfo> lowerHospitals)
        {
            this.Id = id;
            this.Name = name;
            // Stored as given, with no copy and no null check.
            this.SuperiorHospitals = superiorHospitals;
            this.LowerHospitals = lowerHospitals;
        }
    }
}
