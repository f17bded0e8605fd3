// Stand-in for the Tencent Cloud SDK's ClientProfile: holds the HttpProfile Extract sets.
namespace TencentCloud.Common.Profile
{
    public class ClientProfile
    {
        public HttpProfile HttpProfile { get; set; }
    }
}
