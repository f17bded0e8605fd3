using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace zenmevik.Api
{
    /// <summary>
    /// The newer backend calls. The streamed ones hand their text to NewRequest's events chunk by
    /// chunk; the others answer the reply, or null when the request fails.
    /// </summary>
    public static class NewRequestApi
    {
        public static Task<JObject> removeWatermarkV2(JObject data)
        {
            return RequestApi.Post("/api/removeWatermarkV2", data);
        }

        public static Task<JObject> videoTransV2(JObject data)
        {
            return RequestApi.Post("/api/videoTransV2", data);
        }

        public static Task<JObject> AliUnifiedOrder(JObject data)
        {
            return RequestApi.Post("/api/AliUnifiedOrder", data);
        }

        public static Task<JObject> WxUnifiedOrder(JObject data)
        {
            return RequestApi.Post("/api/WxUnifiedOrder", data);
        }

        public static Task<JObject> text2Image(JObject data)
        {
            return RequestApi.Post("/api/text2Image", data);
        }

        public static Task<JObject> img2ImgCommon(JObject data)
        {
            return RequestApi.Post("/api/img2ImgCommon", data);
        }

        /// <summary>Raises NewRequest.BdStreamChunkReceived.</summary>
        public static Task<string> bdStream(JObject data)
        {
            return NewRequest.Stream("/api/bdStream", data);
        }

        /// <summary>Raises NewRequest.BdStreamNewChunkReceived and answers the whole text (null on failure) after the last chunk.</summary>
        public static Task<string> bdStreamNew(JObject data)
        {
            return NewRequest.Stream("/api/bdStreamNew", data);
        }

        /// <summary>Raises NewRequest.MagicChatStreamChunkReceived.</summary>
        public static Task<string> magicChatStream(JObject data)
        {
            return NewRequest.Stream("/api/magicChatStream", data);
        }

        /// <summary>Raises NewRequest.PseudoChunkReceived.</summary>
        public static Task<string> pseudoBd(JObject data)
        {
            return NewRequest.Stream("/api/pseudoBd", data);
        }

        /// <summary>Raises NewRequest.PseudoChunkReceived.</summary>
        public static Task<string> pseudoMaxBd(JObject data)
        {
            return NewRequest.Stream("/api/pseudoMaxBd", data);
        }
    }
}
