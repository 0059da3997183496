// Stands in for FalconFirebaseLogger (Firebase Analytics events): keeps each event as a log line.
using System.Collections.Generic;
using UnityEngine;

public static class FalconFirebaseLogger
{
    /// <summary>Events logged so far, oldest first.</summary>
    public static readonly List<string> Events = new List<string>();

    static FalconFirebaseLogger() { EngineLoop.OnReset += Events.Clear; }

    public static void LevelStart(string difficulty, int level) => Log("level_start difficulty=" + difficulty + " level=" + level);

    static void Log(string line)
    {
        Events.Add(line);
        Debug.Log("Firebase: " + line);
    }
}
