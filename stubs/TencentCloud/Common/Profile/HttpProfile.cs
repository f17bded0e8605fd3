// Stand-in for the Tencent Cloud SDK's HttpProfile: the endpoint Extract names. The stand-in client ignores it
// and talks to the backend stand-in instead (see AsrClient).
namespace TencentCloud.Common.Profile
{
    public class HttpProfile
    {
        public string Endpoint { get; set; }
    }
}
