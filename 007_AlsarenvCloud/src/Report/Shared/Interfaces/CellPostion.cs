/*
 * Holds a cell's grid position and the rows and columns it spans, and serializes through both
 * data-contract and Json.NET attributes. Equality and hashing use all four integers, so instances
 * with the same values act as the same dictionary key. Clone returns a new instance with those
 * values.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [DataContract(Namespace = "", IsReference = true)]
    [JsonObject]
    [Serializable]
    public class CellPostion : IEquatable<CellPostion>
    {
        [DataMember]
        public int Row { get; set; }

        [DataMember]
        public int Column { get; set; }

        [DataMember]
        public int RowSpan { get; set; }

        [DataMember]
        public int ColumnSpan { get; set; }

        public CellPostion(int row, int column, int rowSpan, int columnSpan)
        {
            this.Row = row;
            this.Column = column;
            this.RowSpan = rowSpan;
            this.ColumnSpan = columnSpan;
        }

        public CellPostion Clone()
        {
            return new CellPostion(Row, Column, RowSpan, ColumnSpan);
        }

        public bool Equals(CellPostion other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return Row == other.Row && Column == other.Column && RowSpan == other.RowSpan && ColumnSpan == other.ColumnSpan;
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact same runtime type keeps a subclass instance from equalling a
            // base instance with the same fields.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((CellPostion)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 before each XOR makes field order count, so (1,2,0,0) and
                // (2,1,0,0) hash differently. The unchecked block lets the product wrap instead of
                // throwing on overflow.
                var hashCode = Row;
                hashCode = (hashCode * 397) ^ Column;
                hashCode = (hashCode * 397) ^ RowSpan;
                hashCode = (hashCode * 397) ^ ColumnSpan;
                return hashCode;
            }
        }
    }
}
