// Stand-in for the Tencent Cloud SDK's AsrClient: hands a transcription task to the backend stand-in
// (POST {server}/asr/CreateRecTask), where server is env var ZENMEVIK_SERVER, default http://localhost:5000.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using TencentCloud.Asr.V20190614.Models;
using TencentCloud.Common;
using TencentCloud.Common.Profile;

namespace TencentCloud.Asr.V20190614
{
    public class AsrClient
    {
        private static readonly HttpClient Http = new HttpClient();

        public AsrClient(Credential credential, string region, ClientProfile profile)
        {
        }

        /// <summary>Creates the task and answers its id; throws if the backend refuses it.</summary>
        public CreateRecTaskResponse CreateRecTaskSync(CreateRecTaskRequest req)
        {
            string server = Environment.GetEnvironmentVariable("ZENMEVIK_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                server = "http://localhost:5000";
            }
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, server.TrimEnd('/') + "/asr/CreateRecTask"))
            {
                request.Content = new StringContent(AbstractModel.ToJsonString(req), Encoding.UTF8, "application/json");
                using (HttpResponseMessage response = Http.Send(request))
                {
                    response.EnsureSuccessStatusCode();
                    using (StreamReader reader = new StreamReader(response.Content.ReadAsStream()))
                    {
                        return JsonSerializer.Deserialize<CreateRecTaskResponse>(reader.ReadToEnd(), AbstractModel.JsonOptions);
                    }
                }
            }
        }
    }
}
