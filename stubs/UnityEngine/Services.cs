// Stand-in for Unity's Application, Debug, Resources, PlayerPrefs, WaitForSeconds, WWW and WWWForm.
// WWW does real HTTP with HttpClient, which follows the HTTP_PROXY setting. PlayerPrefs keeps a file in the folder
// that the PLAYERPREFS_DIR setting names (else the user's local application data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static void Quit() { Engine.Report("Application.Quit"); Engine.Running = false; }
        public static void OpenURL(string Url) { Engine.Report("Application.OpenURL " + Url); }
    }

    public static class Debug
    {
        public static void Log(object Message) { Engine.Report("Log: " + Message); }
        public static void LogError(object Message) { Engine.Report("Error: " + Message); }
    }

    public static class Resources
    {
        public static Object Load(string Path, Type T)
        {
            var File = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", Path + ".txt");
            return System.IO.File.Exists(File) ? new TextAsset { name = Path, text = System.IO.File.ReadAllText(File) } : null;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> Values;

        public static string Folder
        {
            get
            {
                var Set = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                return string.IsNullOrEmpty(Set) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Menus") : Set;
            }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (Values != null) return Values;
                Values = new Dictionary<string, string>();
                var File = Path.Combine(Folder, "PlayerPrefs.txt");
                if (System.IO.File.Exists(File))
                    foreach (var Line in System.IO.File.ReadAllLines(File))
                    {
                        var Split = Line.IndexOf('\t');
                        if (Split > 0) Values[Line.Substring(0, Split)] = Uri.UnescapeDataString(Line.Substring(Split + 1));
                    }
                return Values;
            }
        }

        // Forgets what is loaded, so the next read loads the file of the folder now set.
        public static void Reload() { Values = null; }
        public static bool HasKey(string Key) { return Prefs.ContainsKey(Key); }
        public static int GetInt(string Key) { int Value; return Prefs.ContainsKey(Key) && int.TryParse(Prefs[Key], out Value) ? Value : 0; }
        public static string GetString(string Key) { return Prefs.ContainsKey(Key) ? Prefs[Key] : ""; }
        public static void SetInt(string Key, int Value) { Prefs[Key] = Value.ToString(); }
        public static void SetString(string Key, string Value) { Prefs[Key] = Value; }

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            var Lines = new List<string>();
            foreach (var Pair in Prefs) Lines.Add(Pair.Key + "\t" + Uri.EscapeDataString(Pair.Value));
            File.WriteAllLines(Path.Combine(Folder, "PlayerPrefs.txt"), Lines);
        }
    }

    public class WaitForSeconds
    {
        internal float Seconds;
        public WaitForSeconds(float Seconds_) { Seconds = Seconds_; }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string Name, string Value) { Fields.Add(new KeyValuePair<string, string>(Name, Value)); }
        public void AddField(string Name, int Value) { AddField(Name, Value.ToString()); }
    }

    public class WWW : IDisposable
    {
        static HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        Task Request;
        public string error, text = string.Empty;

        public WWW(string Url) : this(Url, null) { }

        public WWW(string Url, WWWForm Form)
        {
            Request = Form == null ? Fetch(Client.GetAsync(Url)) : Fetch(Client.PostAsync(Url, new FormUrlEncodedContent(Form.Fields)));
        }

        async Task Fetch(Task<HttpResponseMessage> Sending)
        {
            try
            {
                var Answer = await Sending;
                text = await Answer.Content.ReadAsStringAsync();
                if (!Answer.IsSuccessStatusCode) error = (int)Answer.StatusCode + " " + Answer.ReasonPhrase;
            }
            catch (Exception E)
            {
                error = E.GetBaseException().Message;
            }
        }

        public bool isDone { get { return Request.IsCompleted; } }
        public void Dispose() { }
        public static string EscapeURL(string Text) { return WebUtility.UrlEncode(Text); }
        public static string UnEscapeURL(string Text) { return WebUtility.UrlDecode(Text); }
    }
}
