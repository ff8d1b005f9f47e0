/*
 * Carries data for carotid 3D downloads. An abstract argument base stores only the exam data id.
 * An immutable item's AI measure result is parsed from JSON when the item is built.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public abstract class Download3DArgsBase : ICarotid3DDownloadArgs
    {
        public string ExamDataId { get; }

        protected Download3DArgsBase(string examDataId)
        {
            ExamDataId = examDataId;
        }
    }

    public class CarotidItem
    {
        public string ExamDataId { get; }
        public string ExamRecordId { get; }
        public string SurfaceFileToken { get; }
        public string MdlFileToken { get; }
        public List<CarotidAIImage> CarotidAIImages { get; }
        public CarotidAIMeasureResult AIMeasureResult { get; }

        public CarotidItem(string examDataId, string examRecordId, string surfaceFileToken, string mdlFileToken, List<CarotidAIImage> carotidAIImages, string aiMeasureResult)
        {
            ExamDataId = examDataId;
            ExamRecordId = examRecordId;
            SurfaceFileToken = surfaceFileToken;
            MdlFileToken = mdlFileToken;
            CarotidAIImages = carotidAIImages;
            // The measure result arrives as JSON text and is deserialized once here, so text that
            // Json.NET cannot parse makes the constructor throw.
            AIMeasureResult = JsonConvert.DeserializeObject<CarotidAIMeasureResult>(aiMeasureResult);
        }
    }
}
