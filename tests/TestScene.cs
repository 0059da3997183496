using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tests share the engine's static state, so they run one at a time.</summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

public static class TestScene
{
    /// <summary>A new player's menu scene: the old scene destroyed, an empty save file, one frame run.</summary>
    public static void Fresh()
    {
        EngineLoop.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "menu-test-" + Guid.NewGuid().ToString("N") + ".json");
        Scene.Build();
        EngineLoop.Step();
    }

    static readonly Dictionary<string, string> shippedEvents = new Dictionary<string, string>();

    /// <summary>The event's data file in the build output (e.g. "XmasEvent") with its start and end this many days
    /// from now, the rest as shipped; read by the next scene. ShippedEvents puts the files back.</summary>
    public static void EventDays(string dataFile, double start, double end)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", dataFile + ".json");
        if (!shippedEvents.ContainsKey(path)) shippedEvents[path] = File.ReadAllText(path);
        var data = JObject.Parse(shippedEvents[path]);
        data["startDate"] = DateTime.UtcNow.AddDays(start);
        data["endDate"] = DateTime.UtcNow.AddDays(end);
        File.WriteAllText(path, data.ToString());
    }

    public static void ShippedEvents()
    {
        foreach (var pair in shippedEvents) File.WriteAllText(pair.Key, pair.Value);
    }

    /// <summary>Runs typed commands as the start does and returns what they printed.</summary>
    public static string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (var line in lines) Shell.Execute(line, output);
        return output.ToString();
    }
}
