// Game server stand-in (plain, in memory): GET /<path> serves a file of the data folder, POST /<method>
// answers the game's calls with JSON. Users and roles are JSON objects with the field names of the
// game's User and Role. A call that cannot be done answers an error status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class GameServer
{
    const int StartPower = 5;

    static HttpListener mListener;
    static string mDataDir;
    static string mBaseUrl;
    static int mNextId;

    // Account name to user, role id to role; tests may look in or seed them.
    public static Dictionary<string, JObject> Users = new Dictionary<string, JObject>();
    public static Dictionary<string, JObject> Roles = new Dictionary<string, JObject>();

    public static void Start(int port, string dataDir)
    {
        mDataDir = dataDir;
        mBaseUrl = "http://127.0.0.1:" + port + "/";
        mListener = new HttpListener();
        mListener.Prefixes.Add(mBaseUrl);
        mListener.Start();
        HttpListener listener = mListener;
        Thread thread = new Thread(() => Serve(listener));
        thread.IsBackground = true;
        thread.Start();
    }

    public static void Stop()
    {
        mListener.Close();
        mListener = null;
    }

    static void Serve(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            int status = 200;
            byte[] body;
            try
            {
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                if (context.Request.HttpMethod == "POST")
                {
                    string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    JToken arg = string.IsNullOrEmpty(text) ? JValue.CreateNull() : JToken.Parse(text);
                    body = Encoding.UTF8.GetBytes(Call(path, arg).ToString(Formatting.None));
                }
                else
                {
                    string file = Path.Combine(mDataDir, Uri.UnescapeDataString(path));
                    if (!File.Exists(file))
                    {
                        throw new HttpError(404);
                    }
                    body = File.ReadAllBytes(file);
                }
            }
            catch (HttpError e)
            {
                status = e.Status;
                body = new byte[0];
            }
            catch (Exception e)
            {
                status = 400;
                body = Encoding.UTF8.GetBytes(e.Message);
            }
            try
            {
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
            }
        }
    }

    static JToken Call(string method, JToken arg)
    {
        switch (method)
        {
            case "createCountAuto":
                {
                    string account = (string)arg;
                    if (string.IsNullOrEmpty(account) || !Users.ContainsKey(account))
                    {
                        account = string.IsNullOrEmpty(account) ? "user" + NewId() : account;
                        Users[account] = new JObject { ["name"] = account, ["RoleList"] = new JObject() };
                    }
                    return Users[account];
                }
            case "LoadRoleById":
                return RoleOf((string)arg);
            case "createRole":
                {
                    string name = (string)arg["name"];
                    string owner = (string)arg["owner"];
                    if (string.IsNullOrEmpty(name) || owner == null || !Users.ContainsKey(owner)
                        || Roles.Values.Any(r => (string)r["name"] == name))
                    {
                        throw new HttpError(400);
                    }
                    JObject role = NewRole(name, owner);
                    Roles[(string)role["_id"]] = role;
                    return RoleOf((string)role["_id"]);
                }
            case "SaveUser":
                {
                    string name = (string)arg["name"];
                    if (name == null || !Users.ContainsKey(name))
                    {
                        throw new HttpError(404);
                    }
                    Users[name] = (JObject)arg;
                    return "ok";
                }
            case "SaveGold":
                {
                    JObject role = RoleOf((string)arg["RoleId"]);
                    role["money"] = arg["Num"];
                    role["starNum"] = arg["starNum"];
                    return role;
                }
            case "SaveDiamond":
                {
                    JObject role = RoleOf((string)arg["RoleId"]);
                    role["DiamondNum"] = arg["Num"];
                    role["starNum"] = arg["starNum"];
                    return role;
                }
            case "SaveLoadGold":
                {
                    JObject role = RoleOf((string)arg["RoleId"]);
                    role["money"] = arg["Num"];
                    return role;
                }
            case "Cost":
                return Cost(RoleOf((string)arg["RoleId"]), (string)arg["Id"]);
            case "saveAchievement":
                {
                    JObject role = RoleOf((string)arg["RoleId"]);
                    role["achievements"][(string)arg["AchievementId"]] = arg["Number"].ToString();
                    return arg["AchievementId"];
                }
            case "SaveFinshCostomConfig":
                {
                    JObject role = RoleOf((string)arg["RoleId"]);
                    foreach (string n in new[] { "", "2", "3", "4" })
                    {
                        string id = (string)arg["AchievementId" + n];
                        if (!string.IsNullOrEmpty(id) && id != "0")
                        {
                            role["achievements"][id] = arg["Number" + n].ToString();
                        }
                    }
                    role["completeList"] = arg["completeList"];
                    role["money"] = arg["Num"];
                    role["starNum"] = arg["starNum"];
                    return role;
                }
            case "ChallengeResult":
                return ChallengeResult((JObject)arg);
            case "AddPower":
                {
                    JObject role = RoleOf((string)arg["RoleID"]);
                    role["power"] = (int)role["power"] + (int)arg["PowerNum"];
                    return role["power"].ToString();
                }
            case "getTenRole":
                {
                    JObject ten = new JObject();
                    foreach (JObject role in Ranked().Take(10))
                    {
                        ten[(string)role["_id"]] = role;
                    }
                    return ten;
                }
            case "getChallengeFriends":
                {
                    // The roles within five places of the caller's.
                    int mine = (int)RoleOf((string)arg)["rankings"];
                    JObject near = new JObject();
                    foreach (JObject role in Ranked().Where(r => (string)r["_id"] != (string)arg && Math.Abs((int)r["rankings"] - mine) <= 5))
                    {
                        near[role["rankings"].ToString()] = role;
                    }
                    return near;
                }
            case "GetAdConfig":
                {
                    string file = "ads/" + (string)arg + ".png";
                    if (!File.Exists(Path.Combine(mDataDir, file)))
                    {
                        throw new HttpError(404);
                    }
                    return new JObject { ["url"] = mBaseUrl + file };
                }
        }
        throw new HttpError(404);
    }

    static JObject NewRole(string name, string owner)
    {
        JObject role = JObject.FromObject(new
        {
            _id = "r" + NewId(), name = name, owner = owner, serverId = "1", cards = "",
            money = 0, DiamondNum = 0, power = StartPower, starNum = 0, LoadNum = 0, Score = 0, rankings = 0,
            maxGold = "0", maxMeter = "0", maxScore = "0", maxAction = "0", challengeTime = 5
        });
        foreach (string map in new[] { "Entitys", "HoldEntitys", "achievements", "completeList", "ChallengeList",
            "WaitForAcceptChallenge", "AcceptedChallengeList", "CompleteChallengeList" })
        {
            role[map] = new JObject();
        }
        return role;
    }

    // Buys an outfit at its gold price, or its diamond price when the gold price is 0.
    static JObject Cost(JObject role, string fashionId)
    {
        XElement row = XDocument.Load(Path.Combine(mDataDir, "tables.xml")).Descendants("table")
            .FirstOrDefault(t => (string)t.Attribute("xmltype") == "fashions" && (string)t.Attribute("id") == fashionId);
        if (row == null)
        {
            throw new HttpError(404);
        }
        int price = (int)row.Attribute("price");
        string purse = price > 0 ? "money" : "DiamondNum";
        if (price == 0)
        {
            price = (int)row.Attribute("diamond");
        }
        if ((int)role[purse] < price)
        {
            throw new HttpError(400);
        }
        role[purse] = (int)role[purse] - price;
        role["Entitys"][fashionId] = fashionId;
        return role;
    }

    // Saves one side's result in both roles' copies of the challenge (told apart by its two roles and
    // its start time).
    static JObject ChallengeResult(JObject op)
    {
        JObject me = RoleOf((string)op["mId"]);
        bool found = false;
        foreach (string id in new[] { (string)op["BeginId"], (string)op["EndId"] })
        {
            JObject role;
            if (id == null || !Roles.TryGetValue(id, out role))
            {
                continue;
            }
            foreach (JProperty p in ((JObject)role["CompleteChallengeList"]).Properties().ToList())
            {
                if ((string)p.Value["BeginId"] == (string)op["BeginId"] && (string)p.Value["EndId"] == (string)op["EndId"]
                    && (DateTime)p.Value["BeginTime"] == (DateTime)op["BeginTime"])
                {
                    p.Value = op.DeepClone();
                    found |= role == me;
                }
            }
        }
        if (!found)
        {
            throw new HttpError(404);
        }
        return RoleOf((string)op["mId"]);
    }

    static JObject RoleOf(string id)
    {
        JObject role;
        if (id == null || !Roles.TryGetValue(id, out role))
        {
            throw new HttpError(404);
        }
        Ranked();
        return role;
    }

    // Every role by Score, highest first; rankings start at 1.
    static List<JObject> Ranked()
    {
        List<JObject> list = Roles.Values.OrderByDescending(r => (int)r["Score"]).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i]["rankings"] = i + 1;
        }
        return list;
    }

    static int NewId()
    {
        return Interlocked.Increment(ref mNextId);
    }

    class HttpError : Exception
    {
        public int Status;

        public HttpError(int status)
        {
            Status = status;
        }
    }
}
