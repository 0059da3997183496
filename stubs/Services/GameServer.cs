// Stands in for the game's server: keeps every payload it is sent.
using System.Collections.Generic;
using UnityEngine;

public static class GameServer
{
    /// <summary>Payloads received, oldest first.</summary>
    public static readonly List<string> Received = new List<string>();

    /// <summary>The last payload received, null before any.</summary>
    public static string Last => Received.Count > 0 ? Received[Received.Count - 1] : null;

    static GameServer() { EngineLoop.OnReset += Received.Clear; }

    public static void Send(string payloadJson) => Received.Add(payloadJson);
}
