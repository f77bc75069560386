// Stand-in for the game's web API, world server and file server, written for local runs of the launcher.
// - Web API on http://localhost:5080/api (Settings.api_url): GET ?skey=KEY&action&param=value..., try_connexion is a POST form.
// - Game files from files/ under /game/ (Settings.api_url_game) and under the load balancer's /api/Launcher/game/;
//   the stand-in game client (stubs/GameClient) as Synolia.dat and the stand-in updater (stubs/Updater) as Updater.exe.
// - Placeholder pictures from images/ under /images/.
// - World server on 127.0.0.1:8085: accepts TCP connections and closes them, for the server status row.
// The data come from data.json; what the launcher changes (points, cooldowns, avatar, rewards, status) is kept in memory.

using System.Net;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
string root = app.Environment.ContentRootPath;
string filesFolder = Path.GetFullPath(Path.Combine(root, "files"));
string imagesFolder = Path.GetFullPath(Path.Combine(root, "images"));
// The stand-in programs, built with the server and copied beside it, under the names the launcher downloads.
var programs = new Dictionary<string, string>
{
    ["Synolia.dat"] = Path.Combine(AppContext.BaseDirectory, "GameClient.exe"),
    ["Updater.exe"] = Path.Combine(AppContext.BaseDirectory, "Updater.exe"),
};
JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "data.json")))!.AsObject();
var jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
var voteReadyAt = new Dictionary<(int AccountId, int SiteId), DateTime>();
int nextRewardId = Accounts().SelectMany(a => a["rewards"]!.AsArray()).Select(r => (int)r!["reward_id"]!).DefaultIfEmpty(0).Max() + 1;

// World server: every connection is accepted and closed at once.
var world = new TcpListener(IPAddress.Loopback, 8085);
world.Start();
_ = Task.Run(async () => { while (true) (await world.AcceptTcpClientAsync()).Dispose(); });

app.MapMethods("/api", ["GET", "POST"], async (HttpRequest request) =>
{
    var p = request.Query.ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
    if (request.HasFormContentType)
        foreach (var kv in await request.ReadFormAsync()) p[kv.Key] = kv.Value.ToString();
    lock (data) return Answer(p);
});
// Game files under api_url_game and under the load balancer's path; pictures under /images/.
app.MapGet("/game/{**path}", (string? path) => ServeGame(path ?? ""));
app.MapGet("/api/Launcher/game/{**path}", (string? path) => ServeGame(path ?? ""));
app.MapGet("/images/{name}", (string name) => Serve(imagesFolder, name));

app.Run("http://localhost:5080");

string Answer(Dictionary<string, string> p)
{
    string Text(string key) => p.GetValueOrDefault(key) ?? "";
    int Number(string key) => int.TryParse(Text(key), out int n) ? n : 0;
    // The character must belong to the account; the guids are unique, so realmId is not checked.
    JsonNode? OwnCharacter() => Arr("characters").FirstOrDefault(c => (int)c!["guid"]! == Number("characterGuid") && (int)c["account_id"]! == Number("accountId"));

    if (!p.TryGetValue("skey", out string? skey)) return "Hack :: skey->KO :: NotFound";
    if (skey != (string?)data["skey"]) return "Hack :: skey->KO :: NotValid";

    JsonObject? account = Accounts().FirstOrDefault(a => (int)a["id"]! == Number("accountId"));
    if (p.ContainsKey("accountId") && account == null) return "Error :: account->KO :: NotFound";

    // The action is a query key without a value: the first known key answers.
    foreach (string action in p.Keys)
    {
        switch (action)
        {
            case "try_connexion":
                var user = Accounts().FirstOrDefault(a => string.Equals((string?)a["email"], Text("adresseEmailCompte"), StringComparison.OrdinalIgnoreCase)
                                                         && (string?)a["password"] == Text("passwordCompte"));
                if (user == null) return "Error :: identification";
                return Json(new JsonObject
                {
                    ["response"] = "OK", ["id"] = (int)user["id"]!, ["email"] = (string?)user["email"], ["name"] = (string?)user["account_name"],
                    ["shop"] = Value(user, "synolia_points"), ["vote"] = Value(user, "vote_points"),
                });
            case "get_account_info":
                return Json(Pick(account!, "account_name", "last_ip", "last_login", "account_status", "account_ban_date", "account_unban_date",
                                 "account_ban_reason", "account_banned_by", "rank_name", "rank_color", "synolia_points", "vote_points", "avatar_url"));
            case "update_status":
                account!["status"] = Number("status");
                return "OK";
            case "update_avatar":
                account!["avatar_url"] = Text("avatar");
                return "OK";
            case "get_notifications": return Json(data["notification"]!);
            case "get_changelogs": return List(Arr("changelogs").OrderByDescending(c => (string?)c!["date"]), "category_name", "icon_url", "title", "description", "date");
            case "get_bottom_articles": return Json(data["bottom_articles"]!);
            case "get_right_articles": return Json(data["right_articles"]!);
            case "get_news": return Json(data["news"]!);
            case "get_events": return Json(data["events"]!);
            case "get_faq": return Json(data["faq"]!);
            case "get_slider": return Json(data["slider"]!);
            case "get_discord_informations": return Json(data["discord"]!);
            case "get_ladderboard": return List(Arr("characters").OrderByDescending(c => (int)c!["total_time"]!), "name", "race", "class", "gender", "level", "total_time");
            case "get_characters": return List(Arr("characters").Where(c => (int)c!["account_id"]! == Number("accountId")), "guid", "race", "class", "name", "level", "gender", "realm_id");
            case "get_teleport_destinations": return Json(data["teleport_destinations"]!);
            case "get_inventory": return Json(account!["rewards"]!);
            case "get_shop_articles": return List(Arr("shop_articles"), "id", "category", "picture_url", "title", "description", "dp_price", "vp_price", "ap_price_promo");
            case "get_vote_sites":
                return Json(new JsonArray(Arr("vote_sites").Select(s =>
                {
                    JsonObject site = Pick(s!, "id", "title", "vote_url", "image_url");
                    site["seconds_left"] = SecondsLeft((Number("accountId"), (int)s!["id"]!));
                    site["points_reward"] = s["points_reward"]!.DeepClone();
                    return (JsonNode)site;
                }).ToArray()));
            case "try_vote":
                var voteSite = Arr("vote_sites").FirstOrDefault(s => (int)s!["id"]! == Number("siteId"));
                var voteKey = (Number("accountId"), Number("siteId"));
                bool voted = voteSite != null && SecondsLeft(voteKey) == 0;
                if (voted)
                {
                    account!["vote_points"] = (int)account["vote_points"]! + (int)voteSite!["points_reward"]!;
                    voteReadyAt[voteKey] = DateTime.UtcNow.AddSeconds((int)voteSite["cooldown_seconds"]!);
                }
                return Json(new JsonObject { ["voted"] = voted ? "1" : "0", ["vote_points"] = Value(account!, "vote_points"), ["synolia_points"] = Value(account!, "synolia_points") });
            case "try_unstuck":
                var destination = Arr("teleport_destinations").FirstOrDefault(d => (int)d!["id"]! == Number("destinationId"));
                if (OwnCharacter() == null) return Refused("unstuck", "Not your character");
                if (destination == null) return Refused("unstuck", "Unknown destination");
                if (!Pay(account!, (int)destination["dp_price"]!, (int)destination["vp_price"]!)) return Refused("unstuck", "Not enough points");
                return Done("unstuck", account!);
            case "try_purchase":
                var article = Arr("shop_articles").FirstOrDefault(a => (int)a!["id"]! == Number("articleId"));
                if (article == null) return Refused("purchased", "Unknown article");
                int promo = (int)article["ap_price_promo"]!;
                if (!Pay(account!, promo > 0 ? promo : (int)article["dp_price"]!, (int)article["vp_price"]!)) return Refused("purchased", "Not enough points");
                JsonNode reward = article["reward"]!;
                account!["rewards"]!.AsArray().Add(new JsonObject
                {
                    ["reward_id"] = nextRewardId++, ["picture_url"] = reward["picture_url"]!.DeepClone(), ["acquired_on"] = DateTime.Now.ToString("yyyy-MM-dd"),
                    ["title"] = reward["title"]!.DeepClone(), ["description"] = reward["description"]!.DeepClone(),
                    ["required_player"] = reward["required_player"]!.DeepClone(), ["required_input"] = reward["required_input"]!.DeepClone(),
                });
                return Done("purchased", account);
            case "use_reward":
                JsonArray rewards = account!["rewards"]!.AsArray();
                var owned = rewards.FirstOrDefault(r => (int)r!["reward_id"]! == Number("rewardId"));
                if (owned == null) return Refused("used", "Reward not owned");
                if ((bool)owned["required_player"]! && OwnCharacter() == null) return Refused("used", "Choose one of your characters");
                if ((bool)owned["required_input"]! && Text("input").Trim().Length == 0) return Refused("used", "Type the text the reward asks for");
                rewards.Remove(owned);
                return Json(new JsonObject { ["used"] = "1" });
            case "get_launcher_background": return (string)data["launcher_background"]!;
            case "get_version": return (string)data["version"]!;
            case "get_version_launcher": return (string)data["version_launcher"]!;
            case "get_realmlist": return (string)data["realmlist"]!;
            case "get_load_balancer": return (string)data["load_balancer"]!;
            case "get_dat_file_size": return new FileInfo(programs["Synolia.dat"]).Length.ToString();
            case "get_full_data_size": return FileSize("data-full.zip");
            case "get_minimal_data_size": return FileSize("data-minimal.zip");
            case "get_full_data_files_size": return Directory.GetFiles(Path.Combine(filesFolder, "Data", "data")).Sum(f => new FileInfo(f).Length).ToString();
        }
    }
    return "Error :: action->KO :: NotFound";
}

JsonArray Arr(string name) => data[name]!.AsArray();
IEnumerable<JsonObject> Accounts() => Arr("accounts").Select(a => a!.AsObject());
string Json(JsonNode node) => node.ToJsonString(jsonOptions);
string Value(JsonNode node, string key) => node[key]!.ToString();
JsonObject Pick(JsonNode item, params string[] fields) => new(fields.Select(f => KeyValuePair.Create(f, item[f]?.DeepClone())));
string List(IEnumerable<JsonNode?> items, params string[] fields) => Json(new JsonArray(items.Select(i => (JsonNode?)Pick(i!, fields)).ToArray()));
string Refused(string field, string reason) => Json(new JsonObject { [field] = "0", ["reason"] = reason });
string Done(string field, JsonObject account) => Json(new JsonObject { [field] = "1", ["synolia_points"] = Value(account, "synolia_points"), ["vote_points"] = Value(account, "vote_points") });
string FileSize(string name) => new FileInfo(Path.Combine(filesFolder, name)).Length.ToString();
int SecondsLeft((int, int) key) => voteReadyAt.TryGetValue(key, out DateTime readyAt) ? Math.Max(0, (int)Math.Ceiling((readyAt - DateTime.UtcNow).TotalSeconds)) : 0;

// Takes dp from the account's synolia_points and vp from its vote_points, only when both are covered.
bool Pay(JsonObject account, int dp, int vp)
{
    if ((int)account["synolia_points"]! < dp || (int)account["vote_points"]! < vp) return false;
    account["synolia_points"] = (int)account["synolia_points"]! - dp;
    account["vote_points"] = (int)account["vote_points"]! - vp;
    return true;
}

IResult ServeGame(string path) => programs.TryGetValue(path, out string? program) ? Results.File(program, "application/octet-stream") : Serve(filesFolder, path);

// Maps a request path to a file under folder; the launcher writes some paths with backslashes or doubled slashes.
IResult Serve(string folder, string path)
{
    string full = Path.GetFullPath(Path.Combine(path.Split(['/', '\\'], StringSplitOptions.RemoveEmptyEntries)), folder);
    if (!full.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(full)) return Results.NotFound();
    return Results.File(full, full.EndsWith(".png") ? "image/png" : "application/octet-stream");
}
