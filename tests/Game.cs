/*
 * Provides the common base for the test classes: each instance owns a temporary save folder that
 * Start passes to Program.Begin. Commands go through Program.Command one at a time, and Until
 * polls a condition frame by frame. The static finders look up live components or active objects
 * by name, and Saved reads fields back from the JSON save file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene from the example with its own save folder and seed, and plays it with typed commands.
public abstract class Game
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test writes its save file to a folder of
    /// its own.
    /// </summary>
    protected string folder = Directory.CreateTempSubdirectory().FullName;

    protected void Start(string scene = "World0Level1", bool play = true)
    {
        // The seed is set before the scene loads so that random draws repeat from run to run.
        UnityEngine.Random.InitState(7);
        Program.Begin(scene, folder);
        // Levels open paused, so one Escape press and release starts play.
        if (play) { Do("down Escape", "frames 1", "up Escape", "frames 1"); }
    }

    protected string Do(params string[] commands)
    {
        string status = "";
        // Only the status of the last command is returned, and it is empty when no commands are
        // given.
        foreach (string command in commands) { status = Program.Command(command); }
        return status;
    }

    protected void Until(Func<bool> done)
    {
        // Gives up after 3000 frames, so a condition that never holds fails the assert instead of
        // hanging the run.
        for (int i = 0; i < 3000 && !done(); i++) { Do("frames 1"); }
        Assert.True(done());
    }

    protected void Hold(string key, int frames) => Do("down " + key, "frames " + frames, "up " + key, "frames 1");

    protected static T Get<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static T[] All<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

    protected static GameObject Named(string name) => Engine.Active().First(o => o.name == name);

    protected static Player Player => Get<Player>();

    protected static Save Save => Get<Save>();

    /// <summary>
    /// Reads the file on disk rather than the live Save, which proves the value was written.
    /// </summary>
    protected JsonElement Saved(string field) => JsonDocument.Parse(File.ReadAllText(folder + "/playerInfo.dat")).RootElement.GetProperty(field);
}
