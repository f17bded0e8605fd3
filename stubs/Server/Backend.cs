// Stand-in for the program's backend (the API behind RequestApi, NewRequestApi and Login), plus
// the object store (Aliyun OSS), the transcription task (Tencent ASR), the WeChat QR sign-in page,
// the update download and the ad/analytics collector. Written from the program's callers; answers
// are computed from the request and the in-memory State.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5000 [--updatefile PATH]
using System.Buffers.Binary;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;

namespace ServerStandIn
{
    public class User
    {
        public string Id, Sid, MachineId, Name, Image, Telephone = "", Day = "";
        public DateTime VipEnd = DateTime.MinValue;
        public int Coins = 3, AiUsed, PaintUsed;
        public bool Vip => VipEnd > DateTime.Now;
    }

    public class Order
    {
        public string TradeNo, BillId, UserId, ProductId, Description, Fee, PayCode, Time;
        public int Months;
        public bool Paid, Invoiced;
    }

    /// <summary>The stand-in's memory. Orders stay unpaid unless a test calls Pay.</summary>
    public class State
    {
        public readonly Dictionary<string, User> Users = new();
        public readonly HashSet<string> Codes = new();
        public readonly Dictionary<string, Order> Orders = new();
        public readonly Dictionary<long, string> Tasks = new();
        public readonly Dictionary<long, int> Polls = new();
        public readonly Dictionary<string, byte[]> Objects = new();
        public readonly List<(string Channel, JsonObject Body)> Events = new();
        public readonly List<JsonObject> Advice = new();
        public int Counter = 1000;

        /// <summary>Marks the order paid and extends its user's membership (the test's own call).</summary>
        public bool Pay(string tradeNo)
        {
            lock (this)
            {
                if (!Orders.TryGetValue(tradeNo, out Order order) || order.Paid)
                {
                    return false;
                }
                order.Paid = true;
                User user = Users[order.UserId];
                DateTime from = user.Vip ? user.VipEnd : DateTime.Now;
                user.VipEnd = order.Months == 0 ? new DateTime(2999, 12, 31) : from.AddMonths(order.Months);
                return true;
            }
        }
    }

    public static class Backend
    {
        // productid -> (price, months, 0 = lifetime), as the plans of VipViewModel.
        static readonly Dictionary<string, (int Price, int Months, string Name)> Products = new()
        {
            ["1"] = (68, 1, "月度会员"),
            ["2"] = (168, 12, "年度会员"),
            ["3"] = (298, 0, "终身会员"),
        };
        const int CouponPrice = 20, AiLimit = 50, PaintLimit = 10;

        public static void Main(string[] args)
        {
            Build(args, new State()).Run();
        }

        /// <summary>Starts the stand-in on 127.0.0.1 with a free port and answers its address.</summary>
        public static string Start(State state)
        {
            WebApplication app = Build(new[] { "--urls", "http://127.0.0.1:0" }, state);
            app.StartAsync().GetAwaiter().GetResult();
            return app.Urls.First();
        }

        public static WebApplication Build(string[] args, State state)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            WebApplication app = builder.Build();
            string version = app.Configuration["newversion"] ?? "1.5.5|0";

            // Sign-in and the user.
            app.MapGet("/connect/qrconnect", (HttpContext c) =>
            {
                // Unlike WeChat's QR sign-in page, which shows a code to scan and redirects only
                // after the user confirms on the phone, this redirects at once with a fresh code
                // and ignores appid and scope; the code stays valid until getOpenid removes it,
                // where WeChat's expires after a few minutes.
                string redirect = c.Request.Query["redirect_uri"];
                string code = Guid.NewGuid().ToString("N");
                lock (state) state.Codes.Add(code);
                return Results.Redirect(redirect + (redirect.Contains('?') ? "&" : "?") + "code=" + code + "&state=" + Uri.EscapeDataString(c.Request.Query["state"].ToString()));
            });
            Api(app, state, "getOpenid", (c, b, u) =>
            {
                // The WeChat account is the device's: a first sign-in on a device makes a new user.
                string machineId = c.Request.Headers["machineId"];
                if (!state.Codes.Remove(b["code"]?.ToString() ?? ""))
                {
                    return new JsonObject { ["status"] = "1", ["msg"] = "code无效" };
                }
                User user = state.Users.Values.FirstOrDefault(x => x.MachineId == machineId);
                bool first = user == null;
                if (first)
                {
                    string id = (10001 + state.Users.Count).ToString();
                    user = new User { Id = id, MachineId = machineId, Name = "微信用户" + id, Image = Host(c) + "/images/64x64.png" };
                    state.Users[id] = user;
                }
                user.Sid = Guid.NewGuid().ToString("N");
                JsonObject data = UserData(user);
                data["sid"] = user.Sid;
                return new JsonObject { ["status"] = "0", ["isFirstLogin"] = first, ["data"] = data };
            });
            Api(app, state, "getUserInfo", (c, b, u) => u == null ? NoUser() : new JsonObject { ["status"] = "0", ["data"] = UserData(u) });
            Api(app, state, "getTime", (c, b, u) => u == null ? NoUser() : new JsonObject { ["status"] = "0", ["paintingNum"] = UserData(u)["paintingNum"].ToString() });
            Api(app, state, "UserLogout", (c, b, u) =>
            {
                if (u != null) u.Sid = "";
                return new JsonObject { ["status"] = "0" };
            });

            // Startup, dictionary, advice.
            Api(app, state, "GrayControl", (c, b, u) => new JsonObject { ["status"] = "0", ["TxRecordID"] = "standin-id", ["TxRecordKey"] = "standin-key", ["newversioncode"] = version });
            Api(app, state, "GetCouponInfo", (c, b, u) => new JsonObject
            {
                ["status"] = "0",
                ["coupo"] = u != null && HasPaid(state, u) ? new JsonArray()
                    : new JsonArray(new JsonObject { ["id"] = "newuser", ["price"] = CouponPrice.ToString() }),
            });
            Api(app, state, "GetDictInfo", (c, b, u) => b["content"]?.ToString() != "wirteSetting"
                ? new JsonObject { ["code"] = "404", ["msg"] = "字典不存在" }
                : new JsonObject { ["code"] = "200", ["data"] = WriteSetting.ToJsonString(Plain) });
            Api(app, state, "SendAdvice", (c, b, u) =>
            {
                if (string.IsNullOrWhiteSpace(b["advice"]?.ToString())) return null;
                state.Advice.Add(b);
                return new JsonObject { ["status"] = "0", ["msg"] = "提交成功" };
            });

            // Billing.
            Api(app, state, "AliUnifiedOrder", (c, b, u) => NewOrder(c, b, u, state, "qrCode"));
            Api(app, state, "WxUnifiedOrder", (c, b, u) => NewOrder(c, b, u, state, "codeUrl"));
            app.MapGet("/pay/{tradeNo}", (string tradeNo) =>
            {
                lock (state) return state.Orders.TryGetValue(tradeNo, out Order o) ? Json(new JsonObject { ["tradeno"] = o.TradeNo, ["fee"] = o.Fee, ["paid"] = o.Paid }) : Results.NotFound();
            });
            Api(app, state, "getPaymentInfo", (c, b, u) =>
            {
                if (u == null) return NoUser();
                JsonObject data = UserData(u);
                return new JsonObject { ["status"] = "0", ["userid"] = u.Id, ["vipStatus"] = data["vipStatus"].ToString(), ["vipendtime"] = data["vipendtime"].ToString() };
            });
            Api(app, state, "getBills", (c, b, u) =>
            {
                if (u == null) return NoUser();
                var bills = state.Orders.Values.Where(o => o.UserId == u.Id && o.Paid).Select(o => (JsonNode)new JsonObject
                {
                    ["description"] = o.Description, ["time"] = o.Time, ["userid"] = o.UserId, ["fee"] = o.Fee,
                    ["tradeno"] = o.TradeNo, ["type"] = o.PayCode, ["bill_id"] = o.BillId,
                }).ToArray();
                return new JsonObject { ["status"] = "0", ["history"] = bills.Length == 0 ? "" : new JsonArray(bills) };
            });
            Api(app, state, "ApplyInvoice", (c, b, u) =>
            {
                string Get(string key) => b[key]?.ToString() ?? "";
                string answer = "success";
                if (u == null || !state.Orders.TryGetValue(Get("out_trade_no"), out Order o) || o.UserId != u.Id || !o.Paid || o.BillId != Get("bill_id")) answer = "订单不存在";
                else if (o.Invoiced) answer = "该订单已开票";
                else if (Get("header_type") == "1" && Get("tax_id").Trim() == "") answer = "请填写税号";
                else if (Get("header_type") == "2" && Get("id_card").Trim() == "") answer = "请填写身份证号";
                else if (!Get("email").Contains('@')) answer = "邮箱格式不正确";
                else o.Invoiced = true;
                return new JsonObject { ["status"] = "0", ["descinfo"] = answer };
            });

            // Images.
            Api(app, state, "text2Image", (c, b, u) => Paint(c, b, u, false));
            Api(app, state, "img2ImgCommon", (c, b, u) => Paint(c, b, u, true));
            app.MapGet("/images/{w:int}x{h:int}.png", (int w, int h) => w < 1 || h < 1 || w > 4096 || h > 4096 ? Results.NotFound() : Results.Bytes(Png(w, h), "image/png"));

            // Media: link -> video address -> transcription task -> DES-encrypted result.
            Api(app, state, "removeWatermarkV2", (c, b, u) =>
            {
                Match link = Regex.Match(b["link"]?.ToString() ?? "", @"https?://[^\s]+");
                if (!link.Success) return null;
                if (link.Value.Contains("/note/")) return new JsonObject { ["status"] = "0", ["type"] = "2" };
                string name = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(link.Value)))[..12].ToLowerInvariant();
                return new JsonObject { ["status"] = "0", ["type"] = "1", ["playAddr"] = Host(c) + "/media/" + name + ".mp4" };
            });
            Api(app, state, "videoTransV2", (c, b, u) =>
            {
                long id = NewTask(state, b["videoPath"]?.ToString());
                return id == 0 ? null : new JsonObject { ["status"] = "0", ["taskId"] = id.ToString() };
            });
            // Tencent ASR wraps its answer in a Response object carrying a RequestId and reports
            // errors inside a 200 reply; this answers a bare Data object, or a plain 400 when
            // there is no http(s) Url. Only Url is read, so a task that sends its audio in the
            // body instead of a link is refused, and EngineModelType and ChannelNum are ignored.
            app.MapPost("/asr/CreateRecTask", async (HttpContext c) =>
            {
                JsonObject b = await Body(c);
                long id;
                lock (state) id = NewTask(state, b["Url"]?.ToString());
                return id == 0 ? Results.BadRequest() : Json(new JsonObject { ["Data"] = new JsonObject { ["TaskId"] = id } });
            });
            Api(app, state, "GetTransResult", (c, b, u) =>
            {
                if (!long.TryParse(b["taskId"]?.ToString(), out long id) || !state.Tasks.TryGetValue(id, out string url))
                {
                    return new JsonObject { ["code"] = "404", ["message"] = "任务不存在" };
                }
                // The first poll finds the task running (status "1"), later ones done (status "2").
                int polls = state.Polls[id] = state.Polls[id] + 1;
                string name = Uri.UnescapeDataString(new Uri(url).Segments.Last());
                var result = new JsonObject
                {
                    ["status"] = polls < 2 ? "1" : "2",
                    ["result"] = polls < 2 ? "" : "[0:0.000,0:2.000]  这是从" + name + "中提取的文案。\n[0:2.000,0:4.000]  感谢观看。",
                };
                return new JsonObject { ["code"] = "200", ["data"] = Des(result.ToJsonString(), "YOUR_KEY") };
            });

            // AI text, streamed.
            Stream(app, state, "bdStream", b => Need(b, "content") == null ? null : "关于“" + b["content"] + "”：先弄清背景，再分步骤解决，最后检验结果。");
            Stream(app, state, "bdStreamNew", b =>
            {
                JsonArray turns = JsonNode.Parse(Need(b, "content") ?? "null") as JsonArray;
                string question = turns?.LastOrDefault(t => t?["role"]?.ToString() == "user")?["content"]?.ToString();
                return question == null ? null : "您问的是“" + question + "”。这是第" + turns.Count + "条对话的回答。";
            });
            Stream(app, state, "magicChatStream", b =>
            {
                IEnumerable<string> inputs = new[] { b["content"]?.ToString() }.Concat((b["conditions"] as JsonArray)?.Select(x => x?.ToString())
                    ?? (b["conditionsMap"] as JsonObject)?.Select(x => x.Value?.ToString()) ?? new string[0]);
                string joined = string.Join("、", inputs.Where(x => !string.IsNullOrEmpty(x)));
                return Need(b, "promptId") == null || joined == "" ? null : "【模板" + b["promptId"] + "】围绕“" + joined + "”创作：" + joined + "，值得一写。";
            });
            Stream(app, state, "pseudoBd", b => Rewrite(b, "改写"));
            Stream(app, state, "pseudoMaxBd", b => Rewrite(b, "深度改写"));

            // Object store, ad and analytics collector.
            app.MapPut("/oss/{bucket}/{**key}", async (string bucket, string key, HttpContext c) =>
            {
                var bytes = new MemoryStream();
                await c.Request.Body.CopyToAsync(bytes);
                lock (state) state.Objects[bucket + "/" + key] = bytes.ToArray();
                return Results.Ok();
            }).WithMetadata(new DisableRequestSizeLimitAttribute());
            app.MapGet("/oss/{bucket}/{**key}", (string bucket, string key) =>
            {
                lock (state)
                {
                    // A missing key gives a bare 404 here, where OSS sends an XML error body with
                    // the code NoSuchKey. Range headers and signed-URL query parameters are not
                    // read, so the whole object is always returned.
                    if (!state.Objects.TryGetValue(bucket + "/" + key, out byte[] bytes)) return Results.NotFound();
                    return Results.Bytes(bytes, new FileExtensionContentTypeProvider().TryGetContentType(key, out string type) ? type : "application/octet-stream");
                }
            });
            // The update the program downloads: the file named by --updatefile.
            string update = app.Configuration["updatefile"];
            app.MapGet("/windows/app/{name}", (string name) => update == null ? Results.NotFound() : Results.File(Path.GetFullPath(update), "application/octet-stream"));
            app.MapPost("/collector/ad/{channel}", async (string channel, HttpContext c) => Record(state, channel, await Body(c)));
            app.MapPost("/collector/event", async (HttpContext c) => Record(state, "event", await Body(c)));
            return app;
        }

        static readonly JsonObject WriteSetting = new()
        {
            ["style"] = new JsonArray("正式", "生动", "幽默", "简洁"),
            ["reader"] = new JsonArray("学生", "职场人士", "大众读者"),
            ["articleType"] = new JsonArray(
                new JsonObject { ["id"] = "1", ["name"] = "议论文", ["content"] = "观点鲜明，论据充分", ["list"] = new JsonArray("总分总", "层层递进") },
                new JsonObject { ["id"] = "2", ["name"] = "记叙文", ["content"] = "叙事完整，细节生动", ["list"] = new JsonArray("顺叙", "倒叙", "插叙") }),
        };

        static void Api(WebApplication app, State state, string name, Func<HttpContext, JsonObject, User, JsonObject> answer)
        {
            app.MapPost("/api/" + name, async (HttpContext c) =>
            {
                JsonObject body = await Body(c);
                JsonObject reply;
                lock (state) reply = answer(c, body, Who(c, state));
                return reply == null ? Results.BadRequest() : Json(reply);
            });
        }

        /// <summary>Streams the text in chunks, the last ending in '|'. Non-members spend a trial coin per use.</summary>
        static void Stream(WebApplication app, State state, string name, Func<JsonObject, string> text)
        {
            app.MapPost("/api/" + name, async (HttpContext c) =>
            {
                JsonObject body = await Body(c);
                string answer = text(body);
                if (answer == null) return Results.BadRequest();
                lock (state)
                {
                    User u = Who(c, state);
                    if (u == null) answer = "请先登录";
                    else if (!u.Vip && u.Coins <= 0) answer = "您的试用次数已用完，请开通会员";
                    else if (u.Vip) { Today(u); u.AiUsed++; }
                    else u.Coins--;
                }
                c.Response.ContentType = "text/plain; charset=utf-8";
                answer += "|";
                for (int i = 0; i < answer.Length; i += 8)
                {
                    await c.Response.WriteAsync(answer.Substring(i, Math.Min(8, answer.Length - i)));
                    await c.Response.Body.FlushAsync();
                    await Task.Delay(10);
                }
                return Results.Empty;
            });
        }

        static string Rewrite(JsonObject b, string kind)
        {
            string content = Need(b, "content");
            if (content == null) return null;
            string[] types = { "润色", "改写", "创意" };
            int.TryParse(b["changeType"]?.ToString(), out int type);
            foreach (var pair in new[] { ("非常", "十分"), ("但是", "不过"), ("因为", "由于"), ("所以", "因此"), ("我们", "咱们") })
            {
                content = content.Replace(pair.Item1, pair.Item2);
            }
            string conditions = b["conditions"] is JsonArray list && list.Count > 0 ? "（要求：" + string.Join("、", list) + "）" : "";
            return "【" + kind + "·" + types[Math.Clamp(type - 1, 0, 2)] + "·强度" + b["intensity"] + "】" + content + conditions;
        }

        static JsonObject NewOrder(HttpContext c, JsonObject b, User u, State state, string codeKey)
        {
            if (u == null || !Products.TryGetValue(b["productid"]?.ToString() ?? "", out var product)) return null;
            bool coupon = b["coupoid"]?.ToString() == "newuser" && !HasPaid(state, u);
            int id = ++state.Counter;
            var order = new Order
            {
                TradeNo = DateTime.Now.ToString("yyyyMMddHHmmss") + id, BillId = id.ToString(), UserId = u.Id, ProductId = b["productid"].ToString(),
                Description = product.Name, Fee = (product.Price - (coupon ? CouponPrice : 0)).ToString(), PayCode = b["paycode"]?.ToString() ?? "",
                Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Months = product.Months,
            };
            state.Orders[order.TradeNo] = order;
            return new JsonObject { ["status"] = "0", ["tradeno"] = order.TradeNo, ["paydata"] = new JsonObject { [codeKey] = Host(c) + "/pay/" + order.TradeNo } };
        }

        static JsonObject Paint(HttpContext c, JsonObject b, User u, bool fromImage)
        {
            Match size = Regex.Match(b["resolution"]?.ToString() ?? "", @"^(\d{2,4}):(\d{2,4})$");
            if (u == null) return new JsonObject { ["code"] = "401", ["msg"] = "请先登录" };
            if (!u.Vip) return new JsonObject { ["code"] = "403", ["msg"] = "请先开通会员" };
            if (int.Parse(UserData(u)["paintingNum"].ToString()) < 1) return new JsonObject { ["code"] = "403", ["msg"] = "当天使用次数已经用完" };
            if (string.IsNullOrWhiteSpace(b["prompt"]?.ToString())) return new JsonObject { ["code"] = "500", ["msg"] = "请输入绘画需求" };
            if (!size.Success || int.Parse(size.Groups[1].Value) > 2048 || int.Parse(size.Groups[2].Value) > 2048) return new JsonObject { ["code"] = "500", ["msg"] = "分辨率不支持" };
            if (fromImage && !Uri.TryCreate(b["inputUrl"]?.ToString(), UriKind.Absolute, out _)) return new JsonObject { ["code"] = "400", ["msg"] = "图片检测不通过" };
            u.PaintUsed++;
            return new JsonObject { ["code"] = "0", ["msg"] = "SUCCESS", ["data"] = new JsonObject { ["results"] = Host(c) + "/images/" + size.Groups[1] + "x" + size.Groups[2] + ".png" } };
        }

        static long NewTask(State state, string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || !uri.Scheme.StartsWith("http")) return 0;
            long id = ++state.Counter;
            state.Tasks[id] = url;
            state.Polls[id] = 0;
            return id;
        }

        static JsonObject UserData(User u)
        {
            Today(u);
            return new JsonObject
            {
                ["userid"] = u.Id, ["userName"] = u.Name, ["userImage"] = u.Image, ["telephone"] = u.Telephone,
                ["vipStatus"] = u.Vip ? "1" : "0",
                ["vipendtime"] = u.VipEnd == DateTime.MinValue ? "0" : u.VipEnd.ToString("yyyy-MM-dd HH:mm:ss"),
                ["coins"] = u.Coins.ToString(), ["ailimit"] = AiLimit.ToString(), ["ainum"] = u.AiUsed.ToString(),
                ["paintingNum"] = (u.Vip ? PaintLimit - u.PaintUsed : 0).ToString(),
            };
        }

        static void Today(User u)
        {
            string day = DateTime.Now.ToString("yyyy-MM-dd");
            if (u.Day != day)
            {
                u.Day = day;
                u.AiUsed = 0;
                u.PaintUsed = 0;
            }
        }

        /// <summary>The user named by the userid and sid headers, or null.</summary>
        static User Who(HttpContext c, State state)
        {
            string sid = c.Request.Headers["sid"];
            return state.Users.TryGetValue(c.Request.Headers["userid"].ToString(), out User u) && !string.IsNullOrEmpty(sid) && u.Sid == sid ? u : null;
        }

        /// <summary>Whether the user has a paid order; the new-user coupon is for users without one.</summary>
        static bool HasPaid(State state, User u) => state.Orders.Values.Any(o => o.UserId == u.Id && o.Paid);

        static JsonObject NoUser() => new JsonObject { ["status"] = "1", ["msg"] = "请先登录" };

        static string Need(JsonObject b, string key) => string.IsNullOrWhiteSpace(b[key]?.ToString()) ? null : b[key].ToString();

        static string Host(HttpContext c) => c.Request.Scheme + "://" + c.Request.Host;

        static readonly JsonSerializerOptions Plain = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        static IResult Json(JsonObject o) => Results.Text(o.ToJsonString(Plain), "application/json");

        static IResult Record(State state, string channel, JsonObject body)
        {
            lock (state) state.Events.Add((channel, body));
            return Json(new JsonObject { ["status"] = "0" });
        }

        static async Task<JsonObject> Body(HttpContext c)
        {
            try
            {
                return await JsonNode.ParseAsync(c.Request.Body) as JsonObject ?? new JsonObject();
            }
            catch (Exception)
            {
                return new JsonObject();
            }
        }

        /// <summary>DES-CBC, PKCS7, key = IV = the key's first 8 UTF-8 bytes, Base64 (as DesUtil decrypts).</summary>
        static string Des(string plain, string key)
        {
            using DES des = DES.Create();
            byte[] k = new byte[8];
            byte[] given = Encoding.UTF8.GetBytes(key);
            Array.Copy(given, k, Math.Min(8, given.Length));
            des.Key = k;
            des.IV = k;
            byte[] p = Encoding.UTF8.GetBytes(plain);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(p, 0, p.Length));
        }

        /// <summary>A white greyscale PNG of w x h.</summary>
        static byte[] Png(int w, int h)
        {
            byte[] raw = new byte[(w + 1) * h];
            Array.Fill(raw, (byte)0xFF);
            for (int y = 0; y < h; y++) raw[y * (w + 1)] = 0;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, w);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
            header[8] = 8;
            Chunk(png, "IHDR", header);
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true)) z.Write(raw);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte x in typed)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(typed);
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }
}
