using System;
using System.IO;
using UnityEngine;

/// <summary>A fresh scene, run by the start's host at a fixed step, with an empty settings store.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "caro-test-" + Guid.NewGuid().ToString("N") + ".prefs");
    protected Host Host;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("CARO_PREFS", Prefs);
        UnityEngine.Debug.LastException = null;
        Host = new Host(false);
    }

    /// <summary>Runs the commands, a line each, and returns what they print.</summary>
    protected string Do(params string[] lines)
    {
        string output = string.Empty;
        foreach (string line in lines)
        {
            output += Host.Execute(line);
            Host.Frame();
        }
        return output;
    }

    protected GameObject Find(string path)
    {
        return Host.Find(path);
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        File.Delete(Prefs);
    }
}
