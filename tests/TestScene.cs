using System;
using System.IO;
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

    /// <summary>Runs typed commands as the start does and returns what they printed.</summary>
    public static string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (var line in lines) Shell.Execute(line, output);
        return output.ToString();
    }
}
