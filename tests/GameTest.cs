using System;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, empty prefs and the host's scene builders installed.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Install();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }
}
