// Stand-in for the Tencent Cloud SDK's AbstractModel: base of the request/response models and their JSON form.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TencentCloud.Common
{
    public abstract class AbstractModel
    {
        internal static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            PropertyNameCaseInsensitive = true
        };

        /// <summary>The model as JSON with its property names as declared (e.g. {"Data":{"TaskId":1}}).</summary>
        public static string ToJsonString<V>(V obj) where V : AbstractModel
        {
            return JsonSerializer.Serialize(obj, JsonOptions);
        }
    }
}
