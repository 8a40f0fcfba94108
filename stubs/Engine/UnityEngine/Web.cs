// Stand-in for Unity's PlayerPrefs (kept in a JSON file named by PLAYERPREFS_FILE, default
// PlayerPrefs.json in the working folder) and for WWW/WWWForm (a real form POST that goes only
// through the http_proxy setting, which points it at this machine).
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";

        static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteAll() => File.Delete(FilePath);
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static readonly List<Task> sent = new List<Task>();
        readonly Task request;

        public string error { get; private set; }
        public bool isDone => request.IsCompleted;
        public void Dispose() { }

        public WWW(string url, WWWForm form)
        {
            request = Post(url, form);
            lock (sent) sent.Add(request);
        }

        async Task Post(string url, WWWForm form)
        {
            try
            {
                // Without http_proxy this stub fails every request with this error, while Unity's
                // WWW needs no such setting.
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy"))) throw new InvalidOperationException("http_proxy is not set");
                HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>Waits up to 5 seconds for the requests sent so far.</summary>
        internal static void WaitForAll()
        {
            lock (sent)
            {
                Task.WaitAll(sent.ToArray(), TimeSpan.FromSeconds(5));
                sent.Clear();
            }
        }
    }
}
