// Local stand-in for the app's servers, none of which is reachable here: the file host (core
// manifest, app config, database manifest and pages.zip), the feedback receiver (stats.php), the
// sync site (/api/auth, /api/sync, invites, premium), the shop site (prices and orders, which are
// never paid) and the licence service (activation and validation, always refused).
// The app sends its requests here when TEACHER_SERVER=http://127.0.0.1:PORT is set.
// Usage: Server [--port 5080] [--root DIR] [--data DIR] [--account EMAIL:PASSWORD]
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var opts = new Dictionary<string, string>();
for (int i = 0; i + 1 < args.Length; i += 2)
    opts[args[i].TrimStart('-')] = args[i + 1];

int port = int.Parse(opts.GetValueOrDefault("port", "5080"));
string root = Path.GetFullPath(opts.GetValueOrDefault("root", Path.Combine(SourceDir(), "www")));
string data = opts.TryGetValue("data", out var dataArg) ? Directory.CreateDirectory(dataArg).FullName
    : Directory.CreateTempSubdirectory("teacher-server-").FullName;

// The one account the sync site knows; it has no premium (premium is bought, never given here).
string account = opts.GetValueOrDefault("account");
string email = account?[..account.IndexOf(':')];
string password = account?[(account.IndexOf(':') + 1)..];
string token = email == null ? null
    : Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(email.ToLowerInvariant() + ":" + password)));

// What /api/sync stored for the account: { "gen": N, "data": { db: {questions, marathons, ...} } }.
string syncFile = Path.Combine(data, $"sync-{email}.json");
var syncState = File.Exists(syncFile) ? JsonNode.Parse(File.ReadAllText(syncFile))!.AsObject()
    : new JsonObject { ["gen"] = 0, ["data"] = new JsonObject() };

const string FullVersionPrice = "199";
const string PremiumPrice = "299";
var orders = new Dictionary<string, string>(); // order id -> session token
var feedbackFile = Path.Combine(data, "feedback.txt");

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Listening on http://127.0.0.1:{port}/  root={root}  data={data}  account={email ?? "(none)"}");

while (true)
{
    var ctx = await listener.GetContextAsync();
    var req = ctx.Request;
    Reply reply;
    try
    {
        string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
        var seg = req.Url!.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
        reply = Route(req.HttpMethod, req.Url.AbsolutePath, seg, req.Url.Query, body);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
        reply = new Reply(500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("error"));
    }
    Console.WriteLine($"{req.HttpMethod} {req.Url!.PathAndQuery} -> {reply.Status}");
    try
    {
        ctx.Response.StatusCode = reply.Status;
        ctx.Response.ContentType = reply.Type;
        ctx.Response.ContentLength64 = reply.Body.Length;
        await ctx.Response.OutputStream.WriteAsync(reply.Body);
        ctx.Response.Close();
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}

Reply Route(string method, string path, string[] s, string query, string body) => (method, s) switch
{
    // Feedback site: Analytics.Report posts the text; BugReport counts an empty answer as sent.
    ("POST", ["stats.php"]) => Feedback(query, body),

    // Sync site.
    ("POST", ["api", "auth"]) => Auth(JsonNode.Parse(body)!),
    ("POST", ["api", "sync"]) => Sync(JsonNode.Parse(body)!.AsObject()),
    ("POST", ["api", "useInvite" or "buypremiuminap" or "restoreByReceipt"]) => Json(new JsonObject { ["result"] = (int)Code.InvalidCredentials }),
    ("POST", ["api", "buypremium"]) => Json(new JsonObject { ["result"] = 0, ["url"] = "" }),
    ("GET", ["api", "price", _]) => Json(JsonValue.Create(PremiumPrice)),

    // Shop site: prices as Prefs.GetAppPrice reads them, orders that stay unpaid.
    ("GET", ["api", "app", "item", "price", _]) => Json(JsonValue.Create(FullVersionPrice)),
    ("GET", ["api", "app", "item", "priceRound", _, _]) => Json(JsonValue.Create(FullVersionPrice)),
    ("GET", ["api", "app", "order", "make", _, _, _]) => MakeOrder(),
    ("GET", ["api", "app", "order", "makeRound", _, _, _, _]) => Text("wrong_coupon"),
    ("GET", ["api", "app", "order", "pay", var id, var session]) => KnownOrder(id, session)
        ? new Reply(200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes($"<html><body>Order {id}: payment is not available on this local server, the order stays unpaid.</body></html>"))
        : Text("wrong_order"),
    ("GET", ["api", "app", "order", "check", _, var id, var session]) => Text(KnownOrder(id, session) ? "wait_for_payment" : "wrong_order"),

    // Licence service: LManager reads "INACTIVE" as a refused activation and "false" as a failed validation.
    ("GET", ["api", "app", "item", "activate", _, _]) => Text("INACTIVE"),
    ("GET", ["api", "app", "item", "validate", _, _]) => Text("false"),

    ("GET", _) => StaticFile(path),
    _ => NotFound(),
};

Reply Feedback(string query, string body)
{
    File.AppendAllText(feedbackFile, $"--- {DateTime.Now:o} {query}\n{body}\n");
    return Text("");
}

// AccountService.TryAuth: a = e-mail, b = password (d = 0) or token (d = 1), both Encode()d.
Reply Auth(JsonNode r)
{
    bool byToken = r["d"]?.ToString() is "1" or "Token";
    if (!IsAccount(r, byToken ? token : password))
        return Json(new JsonObject { ["result"] = (int)Code.InvalidCredentials });
    var answer = AccountInfo();
    answer["token"] = token;
    return Json(answer);
}

// AccountService.SyncProgress: stores what the app sends and answers with the whole stored
// state of each database, which the app reads as SyncResponse.
Reply Sync(JsonObject r)
{
    if (!IsAccount(r, token))
        return Json(new JsonObject { ["result"] = (int)Code.InvalidCredentials });

    var store = syncState["data"]!.AsObject();
    bool changed = (bool?)r["hard"] == true;
    if (changed)
        store.Clear();
    foreach (var (db, node) in r["data"]?.AsObject() ?? new JsonObject())
    {
        if (node is not JsonObject sent)
            continue;
        if (store[db] is not JsonObject kept)
            store[db] = kept = new JsonObject { ["questions"] = new JsonObject() };
        if (sent["questions"] is JsonObject questions)
            foreach (var (id, q) in questions)
            {
                kept["questions"]![id] = q?.DeepClone();
                changed = true;
            }
        // Lists arrive as arrays and go back as index-keyed objects (SortedDictionary<int, ...>).
        foreach (var list in new[] { "marathons", "bookmarks" })
            if (sent[list] is JsonArray items)
            {
                var indexed = new JsonObject();
                for (int i = 0; i < items.Count; i++)
                    indexed[i.ToString()] = items[i]?.DeepClone();
                kept[list] = indexed;
                changed = true;
            }
        // lastQ, lastC, lastM and onlyA are sent together; onlyA is always set among them.
        if (sent["onlyA"] != null)
        {
            foreach (var key in new[] { "lastQ", "lastC", "lastM", "onlyA" })
                kept[key] = sent[key]?.DeepClone();
            changed = true;
        }
    }
    if (changed)
    {
        syncState["gen"] = (int)syncState["gen"]! + 1;
        File.WriteAllText(syncFile, syncState.ToJsonString());
    }
    var answer = AccountInfo();
    answer["data"] = store.DeepClone();
    return Json(answer);
}

bool IsAccount(JsonNode r, string secret) => email != null
    && string.Equals(Decode((string)r["a"]), email, StringComparison.OrdinalIgnoreCase)
    && Decode((string)r["b"]) == secret;

JsonObject AccountInfo() => new()
{
    ["result"] = (int)Code.Ok,
    ["gen"] = (int)syncState["gen"]!,
    ["name"] = email[..email.IndexOf('@')],
    ["school"] = "",
    ["premiumExpires"] = "",
};

// AccountService.Encode in reverse: Base64 of UTF-8, each char XOR-ed with "ToBase64".
static string Decode(string s)
{
    const string key = "ToBase64";
    var chars = Encoding.UTF8.GetString(Convert.FromBase64String(s ?? "")).ToCharArray();
    for (int i = 0; i < chars.Length; i++)
        chars[i] = (char)(chars[i] ^ key[i % key.Length]);
    return new string(chars);
}

// AndroidFastBuy.CreateOrder reads an OrderResponse {id, price, initialPrice, token}.
Reply MakeOrder()
{
    string id = (orders.Count + 1).ToString();
    orders[id] = Guid.NewGuid().ToString("N");
    return Json(new JsonObject { ["id"] = int.Parse(id), ["price"] = FullVersionPrice, ["initialPrice"] = FullVersionPrice, ["token"] = orders[id] });
}

bool KnownOrder(string id, string session) => orders.TryGetValue(id, out var t) && t == session.Trim();

Reply StaticFile(string path)
{
    string file = Path.Combine(root, path.TrimStart('/'));
    if (!File.Exists(file))
        return NotFound();
    string type = Path.GetExtension(file) switch { ".json" => "application/json; charset=utf-8", ".zip" => "application/zip", _ => "application/octet-stream" };
    return new Reply(200, type, File.ReadAllBytes(file));
}

static Reply Text(string s) => new(200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(s));
static Reply Json(JsonNode n) => new(200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(n.ToJsonString()));
static Reply NotFound() => new(404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
static string SourceDir([CallerFilePath] string file = "") => Path.GetDirectoryName(file)!;

record Reply(int Status, string Type, byte[] Body);

// AccountService.ResultCodes, in its order.
enum Code { Unknown, Ok, InvalidCredentials, InvalidGeneration, PremiumExpired, InUseOnOtherAccount, InvalidProtocol, WrongDatetime, PleaseTryAgainLater }
