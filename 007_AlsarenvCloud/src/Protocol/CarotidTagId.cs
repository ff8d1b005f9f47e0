namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tags for carotid 3D models.
    /// This block starts at 220001; members after the first count on by one,
    /// so new tags are appended at the end only.
    /// </summary>
    internal enum CarotidTagId
    {
        Carotid3DModelMessage = 220001,
        Carotid3DModels,
        GetCarotid3DModelRequest,
        GetCarotid3DModelSuccess,
        GetCarotidStorageUrl,
        GetCarotidStorageUrlResult,
        ModelFileToken,
        StorageServerUrl,
        SurfaceFileToken,
        TerminalDataId,
        TerminalRecordId,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        CarotidAIMeasureImageToken,
        CarotidAIMeasureResult,
    }
}
