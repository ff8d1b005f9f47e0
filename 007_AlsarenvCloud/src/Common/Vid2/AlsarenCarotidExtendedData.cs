/*
 * Wraps three carotid scan settings (scan distance, type and direction) as tagged values in a
 * VidExtendedData dictionary under one group name, so they can travel inside generic extended-data
 * bytes. The constructor builds that dictionary, ToBytes delegates to it, and the static methods
 * parse such bytes back. The group name and the three element names are the contract between
 * writer and reader.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenCarotidExtendedData
    {
        private const string CarotidGroup = "Carotid";
        private const string ScanDistanceElement = "ScanDistance";
        private const string ScanTypeElement = "ScanType";
        private const string ScanDirectionElement = "ScanDirection";

        private readonly VidExtendedData _extendedData;

        public CarotidType CarotidType { get; }

        public CarotidDirection CarotidDirection { get; }

        public float ScanDistance { get; }

        public AlsarenCarotidExtendedData(float scanDistance, CarotidType carotidType, CarotidDirection carotidDirection)
        {
            ScanDistance = scanDistance;
            CarotidType = carotidType;
            CarotidDirection = carotidDirection;

            // Enums are stored as their int values and the distance as a float; FromBytes checks
            // for exactly these value element types, so a change here needs the same change there.
            var dic = new Dictionary<VidTag, IVidValue>
            {
                {new VidTag(CarotidGroup, ScanDistanceElement), new VidFloatValueElement(scanDistance)},
                {new VidTag(CarotidGroup, ScanTypeElement), new VidIntegerValueElement((int) carotidType)},
                {new VidTag(CarotidGroup, ScanDirectionElement), new VidIntegerValueElement((int) carotidDirection)}
            };

            _extendedData = new VidExtendedData(dic);
        }

        public byte[] ToBytes()
        {
            return _extendedData.ToBytes();
        }

        /// <summary>
        /// Returns true when the bytes parse and carry more than two tags in the carotid group; for
        /// example, data with only ScanDistance and ScanType gives a count of 2 and returns false.
        /// Null bytes return false without parsing.
        /// </summary>
        public static bool IsCarotid(byte[] bytes)
        {
            if (bytes != null)
            {
                var extendedData = VidExtendedData.FromBytes(bytes);
                if (extendedData != null)
                {
                    var allKeys = extendedData.Data.Keys.Where(k => k.Group == CarotidGroup).ToList();
                    if (allKeys.Count > 2)
                        return true;
                }
            }

            return false;
        }

        public static AlsarenCarotidExtendedData FromBytes(byte[] bytes)
        {
            var extendedData = VidExtendedData.FromBytes(bytes);
            if (extendedData != null)
            {
                var allKeys = extendedData.Data.Keys.Where(k => k.Group == CarotidGroup).ToList();
                if (allKeys.Count > 2)
                {
                    // Tags are looked up by element name, so having at least three carotid tags is
                    // not enough on its own; if any of the three names is missing, the method
                    // returns null.
                    var scanDistanceTag = allKeys.FirstOrDefault(t => t.Element.Equals(ScanDistanceElement));
                    var scanTypeTag = allKeys.FirstOrDefault(t => t.Element.Equals(ScanTypeElement));
                    var scanDirectionTag = allKeys.FirstOrDefault(t => t.Element.Equals(ScanDirectionElement));
                    if (scanDistanceTag == null ||
                        scanTypeTag == null ||
                        scanDirectionTag == null)
                        return null;
                    var scanDistanceValue = extendedData.Data[scanDistanceTag];
                    var scanTypeValue = extendedData.Data[scanTypeTag];
                    var scanDirectionValue = extendedData.Data[scanDirectionTag];
                    // A value stored under the right name but with another element type also falls
                    // through to null rather than throwing.
                    if (scanDistanceValue is VidFloatValueElement scanDistanceValueElement &&
                        scanTypeValue is VidIntegerValueElement scanTypeValueElement &&
                        scanDirectionValue is VidIntegerValueElement scanDirectionValueElement)
                    {
                        return new AlsarenCarotidExtendedData(scanDistanceValueElement.Value,
                            (CarotidType) scanTypeValueElement.Value,
                            (CarotidDirection) scanDirectionValueElement.Value);
                    }
                }
            }

            return null;
        }
    }
}
