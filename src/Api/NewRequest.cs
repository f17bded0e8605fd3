using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace zenmevik.Api
{
    /// <summary>
    /// The events that carry streamed AI text. Each chunk is raised as it arrives, on the thread
    /// that started the request (the awaits resume on its SynchronizationContext), and every
    /// stream ends with a chunk ending in '|', errors included.
    /// </summary>
    public class NewRequest
    {
        public delegate void ChunkHandler(string message);

        /// <summary>pseudoBd, pseudoMaxBd</summary>
        public static event ChunkHandler PseudoChunkReceived;

        /// <summary>bdStream</summary>
        public static event ChunkHandler BdStreamChunkReceived;

        /// <summary>bdStreamNew</summary>
        public static event ChunkHandler BdStreamNewChunkReceived;

        /// <summary>magicChatStream</summary>
        public static event ChunkHandler MagicChatStreamChunkReceived;

        /// <summary>Raises the event of the route's stream.</summary>
        private static void Raise(string route, string chunk)
        {
            ChunkHandler handler = route == "/api/bdStream" ? BdStreamChunkReceived : route == "/api/bdStreamNew" ? BdStreamNewChunkReceived : route == "/api/magicChatStream" ? MagicChatStreamChunkReceived : PseudoChunkReceived;
            handler?.Invoke(chunk);
        }

        /// <summary>Posts the body and raises the reply's text chunk by chunk; answers the whole text, or null on failure.</summary>
        internal static async Task<string> Stream(string route, JObject body)
        {
            string text = "";
            try
            {
                using (var cancel = new CancellationTokenSource(TimeSpan.FromMinutes(2)))
                using (var request = RequestApi.Request(route, body))
                using (var response = await RequestApi.Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                {
                    response.EnsureSuccessStatusCode();
                    using (Stream stream = await response.Content.ReadAsStreamAsync(cancel.Token))
                    {
                        Decoder decoder = Encoding.UTF8.GetDecoder();
                        byte[] bytes = new byte[4096];
                        char[] chars = new char[4097];
                        int read;
                        while ((read = await stream.ReadAsync(bytes, 0, bytes.Length, cancel.Token)) > 0)
                        {
                            int count = decoder.GetChars(bytes, 0, read, chars, 0);
                            if (count > 0)
                            {
                                string chunk = new string(chars, 0, count);
                                text += chunk;
                                Raise(route, chunk);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                Raise(route, "服务器超时，请联系客服或稍后重试|");
                return null;
            }
            if (!text.EndsWith("|"))
            {
                text += "|";
                Raise(route, "|");
            }
            return text;
        }
    }
}
