/*
 * Wraps three carotid scan settings (distance, type and direction) as tagged values inside a
 * VidExtendedData, and converts them to and from bytes. The constructor builds the three entries
 * under the Carotid group, VidExtendedData adds its version entry, and ToBytes simply delegates.
 * IsCarotid and FromBytes both parse with VidExtendedData.FromBytes and require more than two tags
 * in the Carotid group. FromBytes then requires each of the three elements to be present with its
 * expected value type, and returns null otherwise.
 */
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

        public AlsarenCarotidExtendedData(float scanDistance, CarotidType carotidType,CarotidDirection carotidDirection)
        {
          ScanDistance = scanDistance;
          CarotidType = carotidType;
          CarotidDirection = carotidDirection;
          // Type and direction are stored as the int values of their enums, while distance keeps
          // its float type so that FromBytes can check it.
          var data = new System.Collections.Generic.Dictionary<VidTag, IVidValue>
          {
              {new VidTag(CarotidGroup, ScanDistanceElement), new VidFloatValueElement(scanDistance)},
              {new VidTag(CarotidGroup, ScanTypeElement), new VidIntegerValueElement((int)carotidType)},
              {new VidTag(CarotidGroup, ScanDirectionElement), new VidIntegerValueElement((int)carotidDirection)},
          };
            _extendedData = new VidExtendedData(data);
        }


        public byte[] ToBytes()
        {
            return _extendedData.ToBytes();
        }

        public static bool IsCarotid(byte[] bytes)
        {
            if (bytes == null)
            {
                return false;
            }

            var extendedData = VidExtendedData.FromBytes(bytes);
            if (extendedData == null)
            {
                return false;
            }

            var carotidTags = extendedData.Data.Keys.Where(k => k.Group == CarotidGroup).ToList();
            // The three tags written by the constructor pass this test; only the group is checked
            // here, whereas FromBytes also checks each element and its value type.
            if (carotidTags.Count > 2)
            {
                return true;
            }

            return false;
        }

        public static AlsarenCarotidExtendedData FromBytes(byte[] bytes)
        {
            var extendedData = VidExtendedData.FromBytes(bytes);
            if (extendedData == null)
            {
                return null;
            }

            var carotidTags = extendedData.Data.Keys.Where(k => k.Group == CarotidGroup).ToList();
            if (carotidTags.Count <= 2)
            {
                return null;
            }

            // Tags are found by element name among the existing keys, and those same instances are
            // used to index Data below, because VidTag defines no value equality.
            var distanceTag = carotidTags.FirstOrDefault(t => t.Element.Equals(ScanDistanceElement));
            var typeTag = carotidTags.FirstOrDefault(t => t.Element.Equals(ScanTypeElement));
            var directionTag = carotidTags.FirstOrDefault(t => t.Element.Equals(ScanDirectionElement));
            if (distanceTag == null || typeTag == null || directionTag == null)
            {
                return null;
            }

            var distanceValue = extendedData.Data[distanceTag];
            var typeValue = extendedData.Data[typeTag];
            var directionValue = extendedData.Data[directionTag];

            // A value stored under a different type, such as a distance read back as a Double,
            // makes the result null.
            if (distanceValue is VidFloatValueElement distanceFloatValue)
            {
                if (typeValue is VidIntegerValueElement typeIntegerElement)
                {
                    if (directionValue is VidIntegerValueElement directionIntegerValue)
                    {
                        return new AlsarenCarotidExtendedData(distanceFloatValue.Value, (CarotidType)typeIntegerElement.Value,
                            (CarotidDirection) directionIntegerValue.Value);
                    }
                }
                
            }

            return null;
        }
    }
}
