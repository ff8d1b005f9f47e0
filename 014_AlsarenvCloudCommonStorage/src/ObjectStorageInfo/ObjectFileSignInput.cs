namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// 用户上传文件信息
    /// </summary>
    public class ObjectFileSignInput
    {
        /// <summary>
        /// 上传方法
        /// put/post
        /// 默认put
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// 文件名称
        /// add/get30s后,其值为{hash}{mime}或者_temp_{uid}{secret}
        /// resource_id
        /// </summary>
        public string FileName { get; set; }
    }
}
