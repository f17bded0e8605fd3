// Stand-in for the Tencent Cloud SDK's ASR CreateRecTaskResponse: Extract reads Data.TaskId from its JSON.
using TencentCloud.Common;

namespace TencentCloud.Asr.V20190614.Models
{
    public class CreateRecTaskResponse : AbstractModel
    {
        public RecTask Data { get; set; }
    }

    public class RecTask : AbstractModel
    {
        public ulong? TaskId { get; set; }
    }
}
