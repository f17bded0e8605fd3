using System;
using Aliyun.OSS;
using zenmevik.Common;

namespace zenmevik.Utils
{
    /// <summary>
    /// Object storage for uploaded images and media: the object store under the server address.
    /// </summary>
    public class AliyunOssUtil
    {
        private const string BucketName = "zenmevik";

        private const string AccessKeyId = "YOUR_ACCESS_KEY_ID";

        private const string AccessKeySecret = "YOUR_ACCESS_KEY_SECRET";

        /// <summary>
        /// Stores the local file under the key and returns the address that serves it.
        /// </summary>
        public static Uri upload(string key, string localPath)
        {
            OssClient client = new OssClient(APP.BaseUrl + "/oss", AccessKeyId, AccessKeySecret);
            client.PutObject(BucketName, key, localPath);
            return client.GeneratePresignedUri(BucketName, key, DateTime.Now.AddDays(1));
        }
    }
}
