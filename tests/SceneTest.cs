// The base of the tests: a fresh engine, data folder and log for each test, scenes built through the player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly Action<string> logger;

    protected SceneTest()
    {
        Engine.Clear(true);
        Input.ResetAll();
        Pointer.Exit();
        Application.dataPath = Path.Combine(Path.GetTempPath(), "standin-tests", Guid.NewGuid().ToString("N"));
        PlayerPrefs.Reload();
        Scenes.Register();
        logger = Log.Add;
        Debug.Logged += logger;
    }

    public virtual void Dispose()
    {
        Debug.Logged -= logger;
        Engine.Clear(true);
        if (Directory.Exists(Application.dataPath)) Directory.Delete(Application.dataPath, true);
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frames(1);
    }

    protected static GameObject Find(string name) { return Host.Find(name); }
    protected static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
    protected bool Logged(string part) { return Log.Any(l => l.Contains(part)); }
}
