// Stands in for the app's backend (api.example/os/..., the arlbs hosts and the file hosts): answers by path, any host.
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

public static class BackendServer
{
    static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void Main(string[] args)
    {
        string url = new ConfigurationBuilder().AddCommandLine(args).Build()["urls"] ?? "http://127.0.0.1:8765";
        Start(url).WaitForShutdown();
    }

    /// <summary>Starts the server on url with data.json and files/ from dataDir (default: beside the program).</summary>
    public static WebApplication Start(string url, string dataDir = null)
    {
        var backend = new Backend(dataDir ?? AppContext.BaseDirectory);
        var builder = WebApplication.CreateBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.UseUrls(url);
        var app = builder.Build();
        app.Run(backend.Handle);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    class User { public string Uid, Phone, Pwd, Nick; public int Gold; }

    class Backend
    {
        readonly string dir;
        readonly JsonNode data;
        readonly Dictionary<string, User> users = new();      // by phone
        readonly Dictionary<string, string> codes = new();    // "phone/type" -> code
        int ugcCount;

        public Backend(string dir)
        {
            this.dir = dir;
            data = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "data.json")));
        }

        public async Task Handle(HttpContext ctx)
        {
            string path = ctx.Request.Path.Value.TrimEnd();   // the grant URL is written with a trailing space
            if (path.StartsWith("/files/"))
            {
                string file = Path.Combine(dir, "files", Path.GetFileName(path));
                if (!File.Exists(file)) { ctx.Response.StatusCode = 404; return; }
                ctx.Response.ContentType = file.EndsWith(".png") ? "image/png" : "application/octet-stream";
                await ctx.Response.SendFileAsync(file);
                return;
            }
            var form = new Dictionary<string, string>();
            foreach (var q in ctx.Request.Query) form[q.Key] = q.Value;
            byte[] upload = await ReadBody(ctx.Request, form);
            JsonObject answer;
            lock (this) answer = Answer(path, form, upload, ctx.Request.Headers["userid"].ToString(), "http://" + ctx.Request.Host.Value);
            if (answer == null) { ctx.Response.StatusCode = 404; answer = Reply(0, "no such path " + path); }
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(answer.ToJsonString(JsonOut));
        }

        // Form fields (url-encoded, or multipart with the boundary its Content-Type names) into form; returns the "file" part.
        static async Task<byte[]> ReadBody(HttpRequest req, Dictionary<string, string> form)
        {
            var ms = new MemoryStream();
            await req.Body.CopyToAsync(ms);
            byte[] bytes = ms.ToArray();
            if (!MediaTypeHeaderValue.TryParse(req.ContentType, out var type) || type.MediaType != "multipart/form-data")
            {
                foreach (var p in QueryHelpers.ParseQuery(Encoding.UTF8.GetString(bytes))) form[p.Key] = p.Value;
                return null;
            }
            byte[] file = null;
            var reader = new MultipartReader(HeaderUtilities.RemoveQuotes(type.Boundary).Value, new MemoryStream(bytes));
            for (var s = await reader.ReadNextSectionAsync(); s != null; s = await reader.ReadNextSectionAsync())
            {
                var cd = ContentDispositionHeaderValue.Parse(s.ContentDisposition);
                string name = HeaderUtilities.RemoveQuotes(cd.Name).Value;
                var part = new MemoryStream();
                await s.Body.CopyToAsync(part);
                if (name == "file") file = part.ToArray();
                else form[name] = Encoding.UTF8.GetString(part.ToArray());
            }
            return file;
        }

        JsonObject Answer(string path, Dictionary<string, string> form, byte[] upload, string headerUid, string baseUrl)
        {
            string Get(string k) => form.TryGetValue(k, out var v) ? v : "";
            User u;
            switch (path)
            {
                case "/os/sms/vcode":
                {
                    string phone = B64(Get("phone")), type = Get("type");
                    if (!IsPhone(phone)) return Reply(0, "手机号格式不正确");
                    if (type != "01" && type != "02" && type != "03") return Reply(0, "验证码类型错误");
                    if (type == "01" && users.ContainsKey(phone)) return Reply(0, "该手机号已注册");
                    if (type == "02" && !users.ContainsKey(phone)) return Reply(0, "该手机号未注册");
                    string code = Random.Shared.Next(10000).ToString("D4");
                    codes[phone + "/" + type] = code;
                    Console.WriteLine($"SMS to {phone}: code {code} (type {type})");
                    return Reply(1, "验证码已发送");
                }
                case "/os/user/register":
                {
                    string phone = B64(Get("phone")), pwd = B64(Get("pwd")), nick = Get("nick");
                    if (!IsPhone(phone)) return Reply(0, "手机号格式不正确");
                    if (users.ContainsKey(phone)) return Reply(0, "该手机号已注册");
                    if (pwd.Length < 6) return Reply(0, "密码不能少于6位");
                    if (nick.Trim() == "") return Reply(0, "昵称不能为空");
                    if (!UseCode(phone, "01", Get("code"))) return Reply(0, "验证码错误");
                    u = users[phone] = new User { Uid = (10001 + users.Count).ToString(), Phone = phone, Pwd = pwd, Nick = nick };
                    return Reply(1, "注册成功", UserBody(u, baseUrl));
                }
                case "/os/user/login":
                {
                    string phone = B64(Get("phone"));
                    if (!users.TryGetValue(phone, out u)) return Reply(0, "该手机号未注册");
                    if (u.Pwd != B64(Get("pwd"))) return Reply(0, "密码错误");
                    return Reply(1, "登录成功", UserBody(u, baseUrl));
                }
                case "/os/user/resetpwd":
                {
                    string phone = B64(Get("phone")), pwd = B64(Get("pwd"));
                    if (!users.TryGetValue(phone, out u)) return Reply(0, "该手机号未注册");
                    if (pwd.Length < 6) return Reply(0, "密码不能少于6位");
                    if (!UseCode(phone, "02", Get("vcode"))) return Reply(0, "验证码错误");
                    u.Pwd = pwd;
                    return Reply(1, "密码修改成功");
                }
                case "/os/user/editnick":
                    if ((u = ByUid(Get("userid"), headerUid)) == null) return Reply(0, "请先登录");
                    if (Get("nick").Trim() == "") return Reply(0, "昵称不能为空");
                    u.Nick = Get("nick");
                    return Reply(1, "昵称修改成功", UserBody(u, baseUrl));
                case "/os/user/resetphone":
                {
                    string phone = Get("phone");
                    if ((u = ByUid(headerUid, null)) == null) return Reply(0, "请先登录");
                    if (!IsPhone(phone)) return Reply(0, "手机号格式不正确");
                    if (users.ContainsKey(phone)) return Reply(0, "该手机号已注册");
                    if (!UseCode(phone, "03", Get("vcode"))) return Reply(0, "验证码错误");
                    users.Remove(u.Phone);
                    u.Phone = phone;
                    users[phone] = u;
                    return Reply(1, "手机号修改成功", UserBody(u, baseUrl));
                }
                case "/os/user/gold":
                    if ((u = ByUid(Get("userid"), headerUid)) == null) return Reply(0, "请先登录");
                    return Reply(1, "success", new JsonObject { ["gold"] = u.Gold });
                case "/os/invitecode/secret":
                {
                    var code = data["invite_codes"][Get("invite_code")];
                    return Reply(1, "success", new JsonObject
                    {
                        ["validate"] = code != null ? "true" : "false",
                        ["video_url"] = code != null ? Expand(code["video_url"], baseUrl) : "",
                        ["video_wh"] = code != null ? code["video_wh"].DeepClone() : ""
                    });
                }
                case "/os/product/info":
                {
                    var product = data["products"][Get("key")];
                    if (Get("invite_code") != "") Console.WriteLine($"Product {Get("key")} asked with invite code {Get("invite_code")}");
                    return product == null ? Reply(0, "没有找到该商品") : Reply(1, "success", (JsonObject)Expand(product, baseUrl));
                }
                case "/os/product/arlbs":
                    return Arlbs(Get("location"), baseUrl);
                case "/os/product/themelist":
                    return Reply(1, "success", new JsonObject { ["list"] = Expand(data["themes"], baseUrl) });
                case "/os/app/hide":
                {
                    bool hidden = data["hide_brands"].AsArray().Any(b => (string)b == Get("brand"));
                    return Reply(1, "success", new JsonObject { ["validate"] = hidden ? "false" : "true" });
                }
                case "/os/newinfo/listurl":
                    return Reply(1, "success", new JsonObject { ["list"] = Expand(data["news"], baseUrl) });
                case "/os/hb/grant":
                    if ((u = ByUid(headerUid, Get("userid"))) != null) u.Gold++;
                    return Reply(1, "success", new JsonObject
                    {
                        ["balance_url"] = $"{data["balance_url"]}?userid={Uri.EscapeDataString(headerUid)}&pid={Uri.EscapeDataString(Get("pid"))}&type={Uri.EscapeDataString(Get("type"))}"
                    });
                case "/os/hb/balance":
                    return Reply(1, "success", new JsonObject { ["balance_url"] = $"{data["balance_url"]}?userid={Uri.EscapeDataString(headerUid)}" });
                case "/os/ugc/ugcsave1":
                {
                    if (upload == null || upload.Length == 0) return Reply(0, "没有上传文件");
                    string id = "UGC" + (++ugcCount).ToString("D7");
                    string folder = Path.Combine(Path.GetTempPath(), "backend-ugc");
                    Directory.CreateDirectory(folder);
                    string ext = Get("filelastname") == "" ? "mp4" : Path.GetFileName(Get("filelastname"));
                    File.WriteAllBytes(Path.Combine(folder, id + "." + ext), upload);
                    Console.WriteLine($"UGC saved: {Path.Combine(folder, id + "." + ext)} ({upload.Length} bytes)");
                    return Reply(1, "success", new JsonObject { ["ugc_id"] = id });
                }
            }
            return null;
        }

        // The store from data.json as seen from "lon,lat": the item sits in body.list and, for the older
        // reader (TestServerInfo), in body itself.
        JsonObject Arlbs(string location, string baseUrl)
        {
            string[] lonLat = location.Split(',');
            if (lonLat.Length != 2 || !double.TryParse(lonLat[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double lon)
                || !double.TryParse(lonLat[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat))
                return Reply(0, "定位信息错误");
            var store = data["store"];
            double p1 = lat * Math.PI / 180, p2 = (double)store["lat"] * Math.PI / 180, dl = ((double)store["lon"] - lon) * Math.PI / 180;
            double h = Math.Pow(Math.Sin((p2 - p1) / 2), 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Pow(Math.Sin(dl / 2), 2);
            double distance = 2 * 6371000 * Math.Asin(Math.Sqrt(h));
            double bearing = Math.Atan2(Math.Sin(dl) * Math.Cos(p2), Math.Cos(p1) * Math.Sin(p2) - Math.Sin(p1) * Math.Cos(p2) * Math.Cos(dl)) * 180 / Math.PI;
            // The compass turns anticlockwise by direction x 30 degrees (screen up = north), so count the sectors that way.
            int sector = (int)Math.Round((360 - bearing) % 360 / 30, MidpointRounding.AwayFromZero) % 12;
            bool near = distance <= (double)store["radius"];
            var item = new JsonObject
            {
                ["type"] = near ? 4 : 1,
                ["name"] = store["name"].DeepClone(),
                ["distance"] = OneDecimal(distance),
                ["direction"] = OneDecimal(sector)
            };
            if (near) item["img"] = Expand(store["img"], baseUrl);
            else { item["content"] = store["content"].DeepClone(); item["url"] = Expand(store["url"], baseUrl); }
            var body = (JsonObject)item.DeepClone();
            body["list"] = new JsonArray(item);
            return Reply(1, "success", body);
        }

        bool UseCode(string phone, string type, string code)
        {
            if (!codes.TryGetValue(phone + "/" + type, out var sent) || sent != code) return false;
            codes.Remove(phone + "/" + type);
            return true;
        }

        User ByUid(string uid, string otherUid) =>
            users.Values.FirstOrDefault(x => x.Uid == uid) ?? users.Values.FirstOrDefault(x => x.Uid == otherUid);

        static JsonObject UserBody(User u, string baseUrl) => new()
        {
            ["uid"] = u.Uid, ["phone"] = u.Phone, ["nick"] = u.Nick, ["img_url"] = baseUrl + "/files/blank.png",
            ["invite_code"] = "YX" + u.Uid.PadLeft(6, '0')
        };
    }

    static JsonObject Reply(int result, string message, JsonObject body = null) =>
        new() { ["result"] = result, ["message"] = message, ["body"] = body ?? new JsonObject() };

    // Data paths "/files/..." become URLs on the host the request named (it reaches this server too).
    static JsonNode Expand(JsonNode n, string baseUrl) => n switch
    {
        JsonObject o => new JsonObject(o.Select(p => KeyValuePair.Create(p.Key, Expand(p.Value, baseUrl)))),
        JsonArray a => new JsonArray(a.Select(x => Expand(x, baseUrl)).ToArray()),
        JsonValue v when v.TryGetValue(out string s) && s.StartsWith("/files/") => baseUrl + s,
        _ => n?.DeepClone()
    };

    // A number written with one decimal, e.g. 3.0, so the app's JSON decoder reads a float.
    static JsonNode OneDecimal(double d) => JsonValue.Create(decimal.Parse(d.ToString("0.0", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));

    static string B64(string s)
    {
        try { return Encoding.UTF8.GetString(Convert.FromBase64String(s.Replace(' ', '+'))); }
        catch (FormatException) { return ""; }
    }

    static bool IsPhone(string s) => s.Length == 11 && s.All(char.IsAsciiDigit);
}
