using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host as a new user would, on a PlayerPrefs file of its own, and reads what it holds.
/// </summary>
public static class Play
{
    public static StringWriter Output;

    // Prefs as "key=value" pairs; without a server the scores requests fail at once on a closed port.
    public static Host Start(string scoresUrl = "http://127.0.0.1:1/", params string[] prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, Array.ConvertAll(prefs, p => p.Replace('=', '\t')));
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        Environment.SetEnvironmentVariable("SCORES_URL", scoresUrl);
        GameConstants.STAGE_TIME = 30;
        Output = new StringWriter();
        Console.SetOut(Output);
        return new Host();
    }

    public static Host Menu(params string[] prefs)
    {
        return Start("http://127.0.0.1:1/", prefs).Do("click Guest");
    }

    // A run where nothing spawns, so that only what a test sends reaches the player.
    public static Host Quiet(params string[] prefs)
    {
        return Silence(Menu(prefs).Do("click Play"));
    }

    public static Host Silence(Host host)
    {
        host.Do("wait 0.02");
        Find<LevelGenerator>().onPlayerLivesChanged(0);
        foreach (MoveableObject moving in Object.FindObjectsOfType<MoveableObject>())
            if (!(moving is ParalaxObject))
                Object.Destroy(moving.gameObject);
        return host.Do("wait 0.1");
    }

    public static LevelGenerator Generator
    {
        get { return Find<LevelGenerator>(); }
    }

    public static Host Do(this Host host, params string[] commands)
    {
        foreach (string command in commands)
            host.Run(command);
        return host;
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static GameObject Named(string name)
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
            if (t.gameObject.name == name)
                return t.gameObject;
        return null;
    }

    public static string Label(string name)
    {
        return Named(name).GetComponent<UILabel>().text;
    }

    // Sends a prefab of the level generator at the player.
    public static GameObject Send(GameObject prefab)
    {
        return (GameObject)Object.Instantiate(prefab, Find<Player>().transform.position, Quaternion.identity);
    }

    public static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
