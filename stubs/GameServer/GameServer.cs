// Stand-in for the game's server (http://games.example/System/<SystemName>/...): answers the scripts the menus call,
// keeps reported matches and players in memory, and serves a device's matches to other devices as opponents.
// It listens on the port given, on every host name, so requests sent through HTTP_PROXY reach it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
    class Player { public int ID; public string Name = string.Empty; public int Wins, Level; public long LastClaim; public List<string> Matches = new List<string>(); public List<int> Modes = new List<int>(); }

    readonly Dictionary<string, Player> Players = new Dictionary<string, Player>();
    readonly Random Chance = new Random();
    HttpListener Listener;
    public int Reported;
    public const long PrizeWaitSeconds = 86400;

    public static void Main(string[] Args)
    {
        var Server = new GameServer();
        Server.Start(int.Parse(Args[0]));
        Console.WriteLine("Game server on port " + Args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start(int Port)
    {
        Listener = new HttpListener();
        Listener.Prefixes.Add("http://*:" + Port + "/");
        Listener.Start();
        var Running = Listener;
        new Thread(() => Serve(Running)) { IsBackground = true }.Start();
    }

    public void Stop() { Listener.Close(); }

    void Serve(HttpListener Running)
    {
        while (Running.IsListening)
        {
            HttpListenerContext Context;
            try { Context = Running.GetContext(); } catch (Exception) { return; }
            string Answer;
            var Request = Context.Request;
            var Form = new Dictionary<string, string>();
            foreach (var Source in new[] { Request.Url.Query.TrimStart('?'), new StreamReader(Request.InputStream).ReadToEnd() })
                foreach (var Pair in Source.Split('&').Where(p => p.Contains("=")))
                    Form[WebUtility.UrlDecode(Pair.Substring(0, Pair.IndexOf('=')))] = WebUtility.UrlDecode(Pair.Substring(Pair.IndexOf('=') + 1));
            lock (Players) Answer = Reply(Request.Url.AbsolutePath.Split('/').Last(), Form);
            var Bytes = Encoding.UTF8.GetBytes(Answer ?? string.Empty);
            Context.Response.StatusCode = Answer == null ? 404 : 200;
            Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
            Context.Response.Close();
        }
    }

    Player Of(string DeviceID)
    {
        Player Found;
        if (!Players.TryGetValue(DeviceID, out Found)) Players[DeviceID] = Found = new Player { ID = Players.Count + 1 };
        return Found;
    }

    static int Number(Dictionary<string, string> Form, string Key)
    {
        int Value;
        return Form.ContainsKey(Key) && int.TryParse(Form[Key], out Value) ? Value : 0;
    }

    string Reply(string Script, Dictionary<string, string> Form)
    {
        var Now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        switch (Script)
        {
            case "firstScript.php":
                return "1:" + Now;
            case "GameReport.php":
            {
                var Reporter = Of(Form["DeviceID"]);
                Reporter.Name = Form["PlayerName"];
                Reporter.Level = Number(Form, "Level");
                Reporter.Matches.Add(string.Join("|", Reporter.ID, Form["GameMode"], Form["RandomSeed"], Form["PlayerName"], Form["MatchPrefix"], Form["MatchAction"]));
                Reporter.Modes.Add(Number(Form, "GameMode"));
                Reported++;
                return "1";
            }
            case "GameRetrieve.php":
            {
                var Asker = Of(Form["DeviceID"]);
                Asker.Wins = Number(Form, "Wins");
                var Opponent = Number(Form, "OpponentDatabaseID");
                if (Opponent != 0)
                    return string.Join(",,,,,,,,", Players.Values.Where(p => p.ID == Opponent).SelectMany(p => p.Matches));
                var Mode = Math.Abs(Number(Form, "GameMode"));
                var Found = Players.Values.Where(p => p != Asker).SelectMany(p => p.Matches.Where((m, i) => p.Modes[i] == Mode)).ToList();
                return Found.Count == 0 ? string.Empty : Found[Chance.Next(Found.Count)];
            }
            case "claiming.php":
            {
                var Tag = WebUtility.UrlEncode(Form["tag"]);
                if (Number(Form, "vcode") != (Tag.Length + 2) * (Tag.Length + 5) * (Tag.Length + 1)) return "0";
                var Claimer = Of(Form["tag"]);
                if (Now - Claimer.LastClaim < PrizeWaitSeconds) return "0";
                Claimer.LastClaim = Now;
                return "1";
            }
            case "GetScores.php":
            {
                var Board = Number(Form, "board");
                var Ranked = Players.Values.Where(p => p.Name != string.Empty).OrderByDescending(p => Board == 2 ? p.Level : p.Wins).Take(10).ToList();
                return string.Join(",", Ranked.Select((p, i) => (i + 1) + "," + WebUtility.UrlEncode(WebUtility.UrlDecode(p.Name)) + "," + (Board == 2 ? p.Level : p.Wins)));
            }
        }
        return null;
    }
}
