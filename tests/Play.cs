using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's host on a temporary PlayerPrefs file and reads what it prints.</summary>
sealed class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    public readonly string prefs = Path.GetTempFileName();
    public Example.Host host;

    public Play(int savedLevel = 0)
    {
        if (savedLevel > 0) File.WriteAllText(prefs, "level=" + savedLevel);
        Console.SetOut(output);
        Restart();
    }

    /// <summary>What the start printed, when called first.</summary>
    public string Start { get; private set; }

    public void Restart()
    {
        output.GetStringBuilder().Clear();
        host = new Example.Host(prefs);
        Start = output.ToString();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) host.Run(command);
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Fails the round on a piece off the board and waits for the failed panel.</summary>
    public string Fail() => Do("fall Piece1", "wait 2");

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name && o.activeInHierarchy);

    public void Dispose()
    {
        Console.SetOut(console);
        UnityPurchasing.AcceptPurchasesInTest(false);
        File.Delete(prefs);
    }
}
