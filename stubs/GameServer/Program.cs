// Stand-in for the game's HTTP server (server time, channel info, activity info, mail system, redeem codes,
// login callback): an HttpListener on 127.0.0.1 that answers from a JSON state file, in the text shapes the
// game's code parses ("DATE:<time>", "Info|<payload>"). It routes by the last segment of the path, so every
// version/database prefix of the game's addresses lands here, and reads its fields from the query and the form
// (names case-insensitive). Every change is saved to the state file at once. It contacts no other address.
// Start: dotnet run --project stubs/GameServer -- [port, 8089] [state file, server-state.json]
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;

static class GameServer
{
    const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
    static readonly JsonSerializerOptions s_Pretty = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly JsonSerializerOptions s_Compact = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static string s_StatePath;
    static JsonObject s_State;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
        s_StatePath = Path.GetFullPath(args.Length > 1 ? args[1] : "server-state.json");
        if (File.Exists(s_StatePath))
            s_State = JsonNode.Parse(File.ReadAllText(s_StatePath)).AsObject();
        else
        {
            s_State = DefaultState();
            Save();
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/, state in " + s_StatePath);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            HttpListenerRequest request = context.Request;
            NameValueCollection fields = HttpUtility.ParseQueryString(request.Url.Query);
            string form = string.Empty;
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) form = reader.ReadToEnd();
                fields.Add(HttpUtility.ParseQueryString(form));
            }
            string path = request.Url.AbsolutePath;
            int status = 200;
            string body;
            try
            {
                body = Answer(path.Substring(path.LastIndexOf('/') + 1), fields);
                if (body == null)
                {
                    status = 404;
                    body = "Error|unknown path " + path;
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = "Error|" + e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + request.HttpMethod + " " + request.Url.PathAndQuery
                + (form.Length > 0 ? " form " + form : string.Empty) + " -> " + status + " "
                + (body.Length > 160 ? body.Substring(0, 160) + "..." : body));
        }
    }

    static string Now() { return DateTime.Now.ToString(TimeFormat); }

    static string Json(JsonNode node) { return node.ToJsonString(s_Compact); }

    static void Save() { File.WriteAllText(s_StatePath, s_State.ToJsonString(s_Pretty)); }

    /// <summary>The answer to one request, by the file name of its path; null for a path the game never sends.</summary>
    static string Answer(string name, NameValueCollection f)
    {
        switch (name)
        {
            case "servertime.php":
                // ServerTime: "DATE:" then a time DateTime.Parse reads.
                return "DATE:" + Now();
            case "manager_channel_name.php":
            {
                // ServerControl.RequestServer: "Info|<channel>|<ServerInfo JSON>", JSON in the third part.
                JsonObject info = s_State["channel"].DeepClone().AsObject();
                if (f["CHANNEL_ID"] != null) info["CHANNEL_ID"] = f["CHANNEL_ID"];
                return "Info|" + (string)info["CHANNEL_ID"] + "|" + Json(info);
            }
            case "get_activity_info.php":
            {
                // ActivityLogic.onSuccess: "Info|{SuperRole, Weekly, FlashAward, CurTime}".
                JsonObject activity = s_State["activity"].DeepClone().AsObject();
                activity["CurTime"] = Now();
                return "Info|" + Json(activity);
            }
            case "mail_system.php":
                return MailSystem(f["opc"], f["uid"] ?? string.Empty, f["mailid"] ?? string.Empty);
            case "redeem_code.php":
            {
                // PopPackageLogic: a known, unused code answers "Info|<type:count;...>" and is used up; an unknown
                // or used one "Error|..." (a rejected code, as against a failed request).
                JsonNode code = s_State["codes"][(f["CDKEY"] ?? string.Empty).Trim()];
                if (code == null || code["USED_BY"] != null) return "Error|unknown or used code";
                code["USED_BY"] = f["USER_ID"] ?? string.Empty;
                Save();
                return "Info|" + (string)code["AWARD"];
            }
            case "callback_login_ios.php":
                // ServerPostLogic.post2Server wants an answer starting with "Info|".
                s_State["players"][f["user_id"] ?? string.Empty] = f["user_name"] ?? string.Empty;
                Save();
                return "Info|ok";
        }
        return null;
    }

    /// <summary>ServerLogic.OPC 200 GET_MAIL, 201 ACCEPT_MAILAWARD, 202 DELETE_MAIL for the player uid.</summary>
    static string MailSystem(string opc, string uid, string mailIDs)
    {
        JsonArray mails = s_State["mails"].AsArray();
        switch (opc)
        {
            case "200":
            {
                // A player's first list gets a copy of each mail sent to everyone ("*"), with an ID of its own.
                JsonArray welcomed = s_State["welcomed"].AsArray();
                if (!welcomed.Any(n => (string)n == uid))
                {
                    welcomed.Add(uid);
                    foreach (JsonNode mail in mails.Where(m => (string)m["RECEIVE_ID"] == "*").ToList())
                    {
                        JsonObject copy = mail.DeepClone().AsObject();
                        int id = (int)s_State["nextMailId"];
                        s_State["nextMailId"] = id + 1;
                        copy["ID"] = id;
                        copy["RECEIVE_ID"] = uid;
                        copy["SEND_TIME"] = Now();
                        mails.Add(copy);
                    }
                    Save();
                }
                // MailManager.Init: "Info|{"mail":[{ID, SEND_ID, RECEIVE_ID, TITLE, CONTENT, ATTACHMENT, SEND_TIME}]}".
                JsonArray list = new JsonArray(mails.Where(m => (string)m["RECEIVE_ID"] == uid).Select(m => m.DeepClone()).ToArray());
                return "Info|" + Json(new JsonObject { ["mail"] = list });
            }
            case "201":
                // Only mails with an attachment are accepted, and each is removed, so its award is given once.
                return "Info|" + RemoveMails(uid, mailIDs, true);
            case "202":
                return "Info|" + RemoveMails(uid, mailIDs, false);
        }
        return "Error|unknown opc " + opc;
    }

    /// <summary>Removes the player's mails named in "3;5;" (mailid) and answers the IDs removed in the same form.</summary>
    static string RemoveMails(string uid, string mailIDs, bool withAttachmentOnly)
    {
        JsonArray mails = s_State["mails"].AsArray();
        string removed = string.Empty;
        foreach (string id in mailIDs.Split(';').Where(s => s.Length > 0))
        {
            JsonNode mail = mails.FirstOrDefault(m => m["ID"].ToString() == id && (string)m["RECEIVE_ID"] == uid
                && (!withAttachmentOnly || ((string)m["ATTACHMENT"]).Length > 0));
            if (mail == null) continue;
            mails.Remove(mail);
            removed += id + ";";
        }
        if (removed.Length > 0) Save();
        return removed;
    }

    /// <summary>The state a new file starts with: mails for every player, redeem codes, activities
    /// (a flash award running for a week from now, weekend and Wednesday-evening weekly ones) and channel info.</summary>
    static JsonObject DefaultState()
    {
        DateTime now = DateTime.Now;
        string text = $$"""
        {
          "nextMailId": 4,
          "welcomed": [],
          "mails": [
            { "ID": 1, "SEND_ID": "system", "RECEIVE_ID": "*", "TITLE": "Welcome", "CONTENT": "Thanks for playing! A gift to start with.", "ATTACHMENT": "1:1000;2:10;", "SEND_TIME": "{{now.ToString(TimeFormat)}}" },
            { "ID": 2, "SEND_ID": "system", "RECEIVE_ID": "*", "TITLE": "Power-ups", "CONTENT": "Two dashes for your next runs.", "ATTACHMENT": "100:2;", "SEND_TIME": "{{now.ToString(TimeFormat)}}" },
            { "ID": 3, "SEND_ID": "system", "RECEIVE_ID": "*", "TITLE": "News", "CONTENT": "Double coins every weekend.", "ATTACHMENT": "", "SEND_TIME": "{{now.ToString(TimeFormat)}}" }
          ],
          "codes": {
            "WELCOME": { "AWARD": "1:500;2:5;", "USED_BY": null },
            "GEMS10": { "AWARD": "2:10;", "USED_BY": null },
            "DASH3": { "AWARD": "100:3;", "USED_BY": null },
            "LANTERNS": { "AWARD": "4000:210;", "USED_BY": null }
          },
          "players": {},
          "activity": {
            "SuperRole": [ { "START_DATE": "{{now.ToString("yyyy-MM-dd")}}", "FINISH_DATE": "{{now.AddDays(7).ToString("yyyy-MM-dd")}}" } ],
            "Weekly": [
              { "WEEKDAY_ID": 0, "ACTIVITY_ID": 1, "START_TIME": 600, "FINISH_TIME": 1320, "ACTIVITY_CONTENT": "COIN:2;" },
              { "WEEKDAY_ID": 3, "ACTIVITY_ID": 2, "START_TIME": 1140, "FINISH_TIME": 1260, "ACTIVITY_CONTENT": "GEM:2;" },
              { "WEEKDAY_ID": 6, "ACTIVITY_ID": 3, "START_TIME": 600, "FINISH_TIME": 1320, "ACTIVITY_CONTENT": "COIN:2;" }
            ],
            "FlashAward": [ { "START_TIME": "{{now.AddHours(-1).ToString(TimeFormat)}}", "FINISH_TIME": "{{now.AddDays(7).ToString(TimeFormat)}}", "ACTIVITY_CONTENT": "COIN:2;GEM:1.5;" } ]
          },
          "channel": { "IDG": "YOUR_IDG", "CHANNEL_ID": "unknown", "CHANNEL_NAME": "default", "VERSION_CODE": "16",
            "ENABLE_UPDATE": "0", "URL_DOWNLOAD": "http://game.example/download/", "ENABLE_AD": "0", "ENABLE_SECOND_IAP": "1", "ENABLE_SHARE": "62",
            "ENABLE_IAP_TIP": "0", "ENABLE_PAY_CHANNEL": "0" }
        }
        """;
        return JsonNode.Parse(text).AsObject();
    }
}
