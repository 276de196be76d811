// Plain stand-in for the cloud platform that the SDK in src/ calls. The real platform commands
// cameras, recorders and speakers and can't be had here, so this small program answers every path
// that SdkClient and Client post to. It listens on 127.0.0.1 only, checks the signed
// X-Authorization header (or the access token of the two live paths), answers in the platform's
// envelope, and keeps its state in memory, seeded from seed.json; settings.json holds its keys.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Platform;

/// <summary>
/// An answer with one of the platform's error codes (SdkResultCodeEnums values).
/// </summary>
public class PlatformError(int code, string msg, JsonArray? failList = null) : Exception(msg)
{
    public int Code { get; } = code;

    public JsonArray? FailList { get; } = failList;
}

/// <summary>
/// One call: its JSON body, its query and its raw bytes. A handler may set a fail list.
/// </summary>
public class Call(JsonObject body, IQueryCollection query, byte[] raw, string baseUrl)
{
    /// <summary>
    /// The stand-in's own address, for the addresses that it hands out.
    /// </summary>
    public string BaseUrl { get; } = baseUrl;

    public JsonObject Body { get; } = body;

    public IQueryCollection Query { get; } = query;

    public byte[] Raw { get; } = raw;

    public JsonArray? FailList { get; set; }

    public string S(string key) => Platform.Str(Body[key]) ?? "";

    public long N(string key) => Platform.Num(Body[key]);
}

public record PlatformSettings(string AccessKey, string SecretKey, string EnterpriseId, string TerminalId)
{
    public static PlatformSettings Load(string dir) =>
        JsonSerializer.Deserialize<PlatformSettings>(File.ReadAllText(Path.Combine(dir, "settings.json")), new JsonSerializerOptions(JsonSerializerDefaults.Web))!;
}

public partial class Platform
{
    private static readonly string[] TokenPaths = { "/tums/live/v1/getLiveStatus", "/tums/live/v1/getLiveData" };
    private static readonly JsonNodeOptions IgnoreCase = new() { PropertyNameCaseInsensitive = true };
    private readonly Dictionary<string, Func<Call, JsonNode?>> routes = new();
    private readonly PlatformSettings settings;
    private readonly JsonObject db;
    private readonly Dictionary<string, JsonObject> batches = new();
    private readonly Dictionary<string, JsonObject> storeGrants = new();
    private readonly Dictionary<string, byte[]> store = new();
    private int nextId = 1;

    public Platform(string dir)
    {
        settings = PlatformSettings.Load(dir);
        db = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "seed.json")))!.AsObject();
        AddResourceRoutes();
        AddDeviceConfigRoutes();
        AddMediaRoutes();
        AddBroadcastRoutes();
        AddLiveRoutes();
    }

    /// <summary>
    /// Starts the stand-in on 127.0.0.1 at the port (0 takes a free one) and returns its address.
    /// </summary>
    public static (WebApplication App, string Url) Start(int port)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        app.Run(new Platform(AppContext.BaseDirectory).HandleAsync);
        app.StartAsync().GetAwaiter().GetResult();
        return (app, app.Urls.First());
    }

    public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    private async Task HandleAsync(HttpContext ctx)
    {
        var path = ctx.Request.Path.Value ?? "";
        using var buffer = new MemoryStream();
        await ctx.Request.Body.CopyToAsync(buffer);
        var raw = buffer.ToArray();
        if (HttpMethods.IsPut(ctx.Request.Method) && path.StartsWith("/cos/"))
        {
            ctx.Response.StatusCode = Store(ctx, path["/cos/".Length..], raw);
            return;
        }
        if (!HttpMethods.IsPost(ctx.Request.Method) || !routes.TryGetValue(path, out var handler))
        {
            ctx.Response.StatusCode = StatusCodes.Status404NotFound;
            return;
        }

        JsonObject reply;
        try
        {
            // A raw file upload is signed over "{}": its bytes are not part of the signature.
            var isFile = ctx.Request.ContentType?.StartsWith("application/octet-stream") == true;
            var text = isFile ? "{}" : Encoding.UTF8.GetString(raw);
            if (TokenPaths.Contains(path))
            {
                if (!TokenValid(ctx.Request.Query["accessToken"]))
                {
                    throw new PlatformError(-20651, "Token过期或不存在");
                }
            }
            else
            {
                CheckSignature(ctx.Request.Headers["X-Authorization"].ToString(), path, text);
            }
            JsonObject body;
            try
            {
                body = JsonNode.Parse(text, IgnoreCase) as JsonObject ?? new JsonObject(IgnoreCase);
            }
            catch (JsonException)
            {
                throw new PlatformError(-10100, "JSON消息体格式错误");
            }
            var call = new Call(body, ctx.Request.Query, isFile ? raw : Array.Empty<byte>(), $"{ctx.Request.Scheme}://{ctx.Request.Host}");
            lock (db)
            {
                var result = handler(call);
                reply = Envelope(0, "success", result, call.FailList);
            }
        }
        catch (PlatformError e)
        {
            reply = Envelope(e.Code, e.Message, null, e.FailList);
        }
        ctx.Response.ContentType = "application/json";
        await ctx.Response.WriteAsync(reply.ToJsonString());
    }

    private static JsonObject Envelope(int code, string msg, JsonNode? result, JsonArray? failList) => new()
    {
        ["error_code"] = code,
        ["msg"] = msg,
        ["result"] = result,
        ["failList"] = failList ?? new JsonArray(),
    };

    /// <summary>
    /// The platform's signature: HMAC-SHA256 keyed by the secret key over the timestamp, then by
    /// that over the path, then over the service name; the last key signs the algorithm, the
    /// timestamp, the credential scope and the hex SHA-256 of the body, one per line.
    /// </summary>
    private void CheckSignature(string header, string path, string body)
    {
        var fields = header.Split(',').Select(f => f.Split('=', 2)).Where(f => f.Length == 2)
            .GroupBy(f => f[0].Trim()).ToDictionary(g => g.Key, g => g.First()[1].Trim());
        if (!new[] { "Timestamp", "Nonce", "AccessKey", "Signature", "TerminalId" }.All(fields.ContainsKey)
            || !long.TryParse(fields["Timestamp"], out var timestamp))
        {
            throw new PlatformError(-10303, "签名参数错误");
        }
        if (fields["AccessKey"] != settings.AccessKey)
        {
            throw new PlatformError(-10304, "AccessKey非法");
        }
        if (Math.Abs(Now - timestamp) > 300)
        {
            throw new PlatformError(-10302, "签名请求已超时");
        }
        var ts = fields["Timestamp"];
        var stringToSign = $"HmacSHA256\n{ts}\nPOST {path} tp-link_request\n{Hex(SHA256.HashData(Encoding.UTF8.GetBytes(body)))}";
        var key = Hmac(Hmac(Hmac(Encoding.UTF8.GetBytes(settings.SecretKey), ts), path), "tp-link");
        if (Hex(Hmac(key, stringToSign)) != fields["Signature"].ToLowerInvariant())
        {
            throw new PlatformError(-10301, "签名不匹配");
        }
    }

    private static byte[] Hmac(byte[] key, string data) => HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(data));

    public static string Hex(byte[] bytes) => Convert.ToHexStringLower(bytes);

    /// <summary>
    /// A token is its expiry and a MAC of it under the secret key, so tokens stay valid across
    /// restarts until they expire.
    /// </summary>
    private string TokenFor(long expireTime) =>
        $"{expireTime}.{Hex(Hmac(Encoding.UTF8.GetBytes(settings.SecretKey), $"{settings.EnterpriseId}:{expireTime}"))}";

    private JsonObject IssueToken()
    {
        var now = Now;
        return new JsonObject { ["accessToken"] = TokenFor(now + 7200), ["createTime"] = now, ["expireTime"] = now + 7200 };
    }

    private bool TokenValid(string? token) =>
        token?.Split('.') is [var expire, _] && long.TryParse(expire, out var expireTime) && expireTime > Now && TokenFor(expireTime) == token;

    /// <summary>
    /// Object storage: a PUT to region/bucket/key with a security token that checkUploadAudio
    /// granted for that place.
    /// </summary>
    private int Store(HttpContext ctx, string place, byte[] raw)
    {
        lock (db)
        {
            var grant = storeGrants.GetValueOrDefault(ctx.Request.Headers["x-cos-security-token"].ToString());
            if (grant == null || Num(grant["expiredTime"]) < Now
                || !place.StartsWith($"{Str(grant["region"])}/{Str(grant["bucket"])}/{Str(grant["path"])}"))
            {
                return StatusCodes.Status403Forbidden;
            }
            store[place] = raw;
            ctx.Response.Headers.ETag = $"\"{Hex(MD5.HashData(raw))}\"";
            return StatusCodes.Status200OK;
        }
    }

    private string NewId(string prefix) => $"{prefix}-{nextId++}";

    /// <summary>
    /// A batch reports a positive status on its first poll and then 0, or -1 when every item
    /// failed, with counts and fail list from the work. Extra fields are passed on as given.
    /// </summary>
    private string NewBatch(int total, JsonArray failList, JsonObject? extra = null, string? uuid = null)
    {
        uuid ??= Guid.NewGuid().ToString("N");
        var batch = extra ?? new JsonObject();
        batch["polls"] = 0;
        batch["totalNum"] = total;
        batch["successNum"] = total - failList.Count;
        batch["failNum"] = failList.Count;
        batch["failList"] = failList;
        batches[uuid] = batch;
        return uuid;
    }

    /// <summary>
    /// The batch of that id, if it is of that type.
    /// </summary>
    private JsonObject Batch(string uuid, string batchType) =>
        batches.GetValueOrDefault(uuid) is JsonObject batch && Str(batch["batchType"]) == batchType ? batch : throw new PlatformError(-80304, "无效ID");

    private JsonObject PollBatch(string uuid, string batchType)
    {
        var batch = Batch(uuid, batchType);
        var polls = Num(batch["polls"]);
        batch["polls"] = polls + 1;
        var result = (JsonObject)batch.DeepClone();
        result.Remove("polls");
        var total = Num(batch["totalNum"]);
        var failed = Num(batch["failNum"]);
        result["status"] = polls == 0 ? 1 : failed > 0 && failed == total ? -1 : 0;
        result["uploadingNum"] = polls == 0 ? total : 0;
        return result;
    }

    // JSON helpers over the state and the bodies.

    public static string? Str(JsonNode? node) => node switch
    {
        null => null,
        JsonValue v when v.GetValueKind() == JsonValueKind.String => v.GetValue<string>(),
        _ => node.ToJsonString(),
    };

    public static long Num(JsonNode? node) => Str(node) switch
    {
        null or "" or "null" or "false" => 0,
        "true" => 1,
        var s => (long)double.Parse(s, CultureInfo.InvariantCulture),
    };

    private static bool On(JsonNode? node) => Str(node) is "true" or "1" or "on";

    private static string[] Strs(JsonNode? node) => node is JsonArray a ? a.Select(n => Str(n) ?? "").ToArray() : Array.Empty<string>();

    private static JsonArray ToArray(IEnumerable<JsonNode?> nodes) => new(nodes.ToArray());

    private JsonArray Arr(string name) => (db[name] ??= new JsonArray()).AsArray();

    private IEnumerable<JsonObject> Items(string name) => Arr(name).Select(n => n!.AsObject());

    private static string S(JsonObject o, string key) => Str(o[key]) ?? "";

    private JsonObject Find(string name, string key, string? value, int code, string msg) =>
        Items(name).FirstOrDefault(o => S(o, key) == value) ?? throw new PlatformError(code, msg);

    private static JsonObject Pick(JsonObject o, params string[] keys) =>
        new(keys.Where(o.ContainsKey).Select(k => KeyValuePair.Create(k, o[k]?.DeepClone())));

    /// <summary>
    /// True when the keyword is empty or stands in one of the fields, ignoring case.
    /// </summary>
    private static bool Matches(JsonObject o, string? keyword, params string[] keys) =>
        string.IsNullOrEmpty(keyword) || keys.Any(k => S(o, k).Contains(keyword, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// One page of the list. SdkClient sends start as an offset; the older Client surface sends
    /// criteria with start as a zero-based page number.
    /// </summary>
    private static JsonObject Page(IEnumerable<JsonNode> items, JsonObject body)
    {
        var list = items.ToList();
        var limit = body.ContainsKey("limit") ? (int)Num(body["limit"]) : list.Count;
        var start = (int)Num(body["start"]) * (body.ContainsKey("criteria") ? limit : 1);
        return new JsonObject { ["total"] = list.Count, ["list"] = ToArray(list.Skip(start).Take(limit)) };
    }
}
