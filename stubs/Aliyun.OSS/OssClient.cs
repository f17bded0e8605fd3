// Stand-in for the Aliyun OSS SDK's OssClient: stores objects on the backend stand-in's object store
// (PUT {endpoint}/{bucket}/{key}) and gives back the URL that serves them.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly string _endpoint;

        /// <param name="endpoint">Base address of the object store, e.g. APP.BaseUrl + "/oss".</param>
        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            _endpoint = endpoint.TrimEnd('/');
        }

        /// <summary>Uploads the bytes of a local file under bucket/key; throws if the store refuses it.</summary>
        public void PutObject(string bucketName, string key, string fileToUpload)
        {
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, ObjectAddress(bucketName, key)))
            {
                request.Content = new ByteArrayContent(File.ReadAllBytes(fileToUpload));
                using (HttpResponseMessage response = Http.Send(request))
                {
                    response.EnsureSuccessStatusCode();
                }
            }
        }

        /// <summary>The address that serves the object, with its expiry time (unix seconds) in the query.</summary>
        public Uri GeneratePresignedUri(string bucketName, string key, DateTime expiration)
        {
            long expires = new DateTimeOffset(expiration).ToUnixTimeSeconds();
            return new Uri(ObjectAddress(bucketName, key) + "?Expires=" + expires);
        }

        private string ObjectAddress(string bucketName, string key)
        {
            string path = string.Join("/", key.Split('/').Select(Uri.EscapeDataString));
            return _endpoint + "/" + Uri.EscapeDataString(bucketName) + "/" + path;
        }
    }
}
