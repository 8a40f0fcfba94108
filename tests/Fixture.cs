using Collect;
using UnityEngine;

/// <summary>Shared by the tests: one collect replacement that http_proxy points at, and a
/// PlayerPrefs file of their own.</summary>
static class Fixture
{
    public static readonly CollectServer Collect = new CollectServer(0);

    static Fixture()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Collect.Port);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "PlayerPrefs-tests.json"));
    }

    /// <summary>Empties the scene, the prefs and the hits; analytics initialise anew.</summary>
    public static void Reset()
    {
        Player.Reset();
        PlayerPrefs.DeleteAll();
        GoogleAnalyticsBase.m_isInit = false;
        while (Collect.Hits.TryTake(out _)) { }
    }

    /// <summary>The next hits, each a dictionary in the order of its fields.</summary>
    public static List<Dictionary<string, string>> Hits(int count) => Enumerable.Range(0, count).Select(_ =>
    {
        Assert.True(Collect.Hits.TryTake(out var hit, 5000), "a hit arrives");
        return hit.ToDictionary(field => field.Key, field => field.Value);
    }).ToList();

    public static string[] Output(Action action)
    {
        var writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(console); }
        return writer.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }
}
