/*
 * Holds the four sides of a border, each an RTBorder created in the constructor, so no side is
 * ever null after construction. Clone gives the copy its own four RTBorder objects and fills each
 * one from the matching side of this instance through Update.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [Serializable, JsonObject, DataContract(IsReference = true, Namespace = "")]
    public class Borders
    {
        #region public property
        [DataMember]
        public RTBorder Left { get; private set; }

        [DataMember]
        public RTBorder Top { get; private set; }

        [DataMember]
        public RTBorder Right { get; private set; }

        [DataMember]
        public RTBorder Bottom { get; private set; }
        #endregion

        #region constructor
        public Borders()
        {
            Left = new RTBorder();
            Top = new RTBorder();
            Right = new RTBorder();
            Bottom = new RTBorder();
        }

        public Borders Clone()
        {
            // The copy's sides are new objects, so editing a side on the clone does not edit the
            // same RTBorder instance as the original.
            var borders = new Borders();
            borders.Left.Update(Left);
            borders.Top.Update(Top);
            borders.Right.Update(Right);
            borders.Bottom.Update(Bottom);
            return borders;
        }
        #endregion
    }
}
