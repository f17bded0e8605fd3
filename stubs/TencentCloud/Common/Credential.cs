// Stand-in for the Tencent Cloud SDK's Credential: the key pair Extract builds (the stand-in does not sign).
namespace TencentCloud.Common
{
    public class Credential
    {
        public string SecretId { get; set; }

        public string SecretKey { get; set; }
    }
}
