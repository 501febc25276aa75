/*
 * Serves as the base of the test classes. Each instance gets its own temporary PlayerPrefs file,
 * which Boot passes to Host.Boot and Dispose deletes. The static helpers type commands at the host
 * and read scene objects, log lines and text meshes. Tests run one at a time because they share
 * the host's static state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host, as its start command does, on a temporary PlayerPrefs file.</summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    /// <summary>
    /// Invariant culture fixes number formatting. With fresh false, the prefs saved earlier in the
    /// same test are kept.
    /// </summary>
    protected void Boot(string scene, bool fresh = true)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (fresh) File.Delete(prefs);
        Host.Boot(scene, prefs);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Do(c);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static int Count(string name) => Engine.scene.Count(g => g.name == name);
    protected static bool Logged(string line) => Debug.lines.Contains(line);
    protected static Transform[] Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
    protected static string Text(string name) => Find(name).GetComponent<EasyFontTextMesh>().Text;

    /// <summary>The pirate level, started, with the player on foot (star twice).</summary>
    protected void OnFoot()
    {
        Boot("pirate");
        Do("wait 1.2", "press star", "release star", "press star", "release star");
    }

    protected static void OpenLoot()
    {
        Do("press craft", "release craft", "wait 0.1");
    }

    public void Dispose() => File.Delete(prefs);
}
