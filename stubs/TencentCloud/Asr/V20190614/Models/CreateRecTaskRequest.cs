// Stand-in for the Tencent Cloud SDK's ASR CreateRecTaskRequest: the fields Extract fills.
using TencentCloud.Common;

namespace TencentCloud.Asr.V20190614.Models
{
    public class CreateRecTaskRequest : AbstractModel
    {
        public string EngineModelType { get; set; }

        public ulong? ChannelNum { get; set; }

        public long? SpeakerDiarization { get; set; }

        public long? SpeakerNumber { get; set; }

        public ulong? ResTextFormat { get; set; }

        public ulong? SourceType { get; set; }

        public string Url { get; set; }
    }
}
