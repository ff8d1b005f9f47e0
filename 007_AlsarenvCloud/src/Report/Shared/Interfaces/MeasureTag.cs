/*
 * Describes a measurement binding with base type, method, mode, output, unit, editing user and a
 * set of allowed calculation methods, and compares instances by value over those fields. The
 * allowed methods are kept in a private sorted set and exposed as a fresh array, so the caller's
 * order and duplicates are dropped. CalculationId, MatchId and OutputV2 have no DataMember and
 * take no part in Equals or GetHashCode.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [DataContract(IsReference = true, Namespace = "")]
    [Serializable, JsonObject]
    public class MeasureTag
    {
        /// <summary>
        /// Null means no restriction was set. The getter below hands out a new empty set without
        /// storing it, so the field stays null.
        /// </summary>
        private SortedSet<string> _internalAvailableMethods = null;

        /// <summary>
        /// 获取或设置当前类别指标可用的计算方式，若为空则所有指标可用
        /// </summary>
        [DataMember]
        public string[] AvailableMethods
        {
            // Each read returns a new sorted array, which is empty when nothing was set; changing
            // that array does not change the tag.
            get => InternalAvailableMethods.ToArray();
            // Setting ["b", "a", "a"] stores {a, b}, and a later read returns ["a", "b"]. Setting
            // null clears the set.
            set => InternalAvailableMethods = value == null ? null : new SortedSet<string>(value);
        }

        /// <summary>
        /// 获取或设置测量基础类型，eg: extend article ruler curve numerical area calc text bodysurface
        /// </summary>
        [DataMember]
        public string BaseType { get; set; }

        /// <summary>
        /// 获取或设置内部的可用计算方式集合
        /// </summary>
        private SortedSet<string> InternalAvailableMethods
        {
            get => _internalAvailableMethods ?? new SortedSet<string>();
            set => _internalAvailableMethods = value;
        }

        /// <summary>
        /// 获取或设置测量的方法列表
        /// </summary>
        [DataMember]
        public string Method { get; set; }

        /// <summary>
        /// 获取或设置测量的模式
        /// </summary>
        [DataMember]
        public string Mode { get; set; }

        /// <summary>
        /// 获取或设置测量的参数
        /// </summary>
        [DataMember]
        public string Output { get; set; }

        // Members the client logic (013) copies to and from ReportMeasrueElementValueMessage.
        public string CalculationId { get; set; }

        public string MatchId { get; set; }

        public string OutputV2 { get; set; }

        /// <summary>
        /// /获取或设置测量的单位
        /// </summary>
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// 获取或设置允许编辑的用户组
        /// </summary>
        [DataMember]
        public string UserId { get; set; }

        protected bool Equals(MeasureTag other)
        {
            // SetEquals ignores order and duplicates, and an unset list equals an empty one
            // because both read as empty sets. other is not null-checked here, since
            // Equals(object) filters out null first.
            return InternalAvailableMethods.SetEquals(other.InternalAvailableMethods) && string.Equals(BaseType, other.BaseType) && string.Equals(Method, other.Method) && string.Equals(Mode, other.Mode) && string.Equals(Output, other.Output) && string.Equals(Unit, other.Unit) && string.Equals(UserId, other.UserId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type test means an instance of a derived class never equals a MeasureTag,
            // even when all fields match.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MeasureTag)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The set comparer hashes by the elements regardless of their order, which matches
                // SetEquals. Each string field is then folded in with the 397 multiply-and-xor,
                // and a null field gives 0.
                var hashCode = SortedSet<string>.CreateSetComparer().GetHashCode(InternalAvailableMethods);
                hashCode = (hashCode * 397) ^ (BaseType != null ? BaseType.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Method != null ? Method.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Mode != null ? Mode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Output != null ? Output.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Unit != null ? Unit.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (UserId != null ? UserId.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
