// Working replacement for the analytics collect endpoint: listens on 127.0.0.1 for requests that
// come through the http_proxy setting, answers each POST to /collect with 200 and keeps its hit
// when it has the required fields v, tid, cid and t; others are discarded.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Collect
{
    public sealed class CollectServer
    {
        readonly TcpListener listener;

        /// <summary>Each hit's fields in the order received.</summary>
        public readonly BlockingCollection<List<KeyValuePair<string, string>>> Hits = new BlockingCollection<List<KeyValuePair<string, string>>>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public CollectServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            _ = Accept();
        }

        async Task Accept()
        {
            while (true) _ = Serve(await listener.AcceptTcpClientAsync());
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    string[] request = line.Split(' ');
                    int length = 0;
                    while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync()))
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
                    var body = new char[length];
                    for (int read = 0; read < length;) read += await reader.ReadAsync(body, read, length - read);
                    bool collect = request[0] == "POST" && new Uri(new Uri("http://localhost"), request[1]).AbsolutePath == "/collect";
                    var hit = Parse(new string(body));
                    // A hit missing v, tid, cid or t, or with one of them empty, still gets 200
                    // but is not kept. The collect endpoint likewise answers 2xx to malformed
                    // hits.
                    if (collect && new[] { "v", "tid", "cid", "t" }.All(key => hit.Any(field => field.Key == key && field.Value != ""))) Hits.Add(hit);
                    await stream.WriteAsync(Encoding.ASCII.GetBytes((collect ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: 0\r\n\r\n"));
                }
            }
        }

        static List<KeyValuePair<string, string>> Parse(string body) =>
            body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(field => field.Split('=', 2))
                .Select(pair => new KeyValuePair<string, string>(WebUtility.UrlDecode(pair[0]), WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : ""))).ToList();

        public static string Format(List<KeyValuePair<string, string>> hit) => string.Join(" ", hit.Select(field => field.Key + "=" + field.Value));
    }
}
