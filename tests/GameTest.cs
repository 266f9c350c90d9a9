/*
 * Resets Engine per test and captures Console output for counting printed lines. Parallel runs are
 * off because Console.SetOut swaps one process-wide writer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene and reads what the game printed.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>
    /// Lines are trimmed at the end, so a trailing \r still matches.
    /// </summary>
    protected int Printed(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    protected static void Tap(params KeyCode[] keys)
    {
        Engine.Hold(keys);
        Engine.Step();
        Engine.Release(keys);
    }
}
