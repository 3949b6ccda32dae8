using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene through the example's builders and plays it with the example's commands.
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        Input.SetKey(KeyCode.E, false);
        foreach (var axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" })
            Input.SetAxis(axis, 0f);
        Scenes.Register();
    }

    protected static void Load(string scene) => Engine.Load(scene);

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    // Enters the zone, holds E for the seconds given, lets go and leaves.
    protected static void Hold(string camera, string zone, string seconds) =>
        Do($"enter {camera} {zone}", "key E down", "wait " + seconds, "key E up", $"exit {camera} {zone}");

    protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    protected static void Active(bool expected, params string[] names)
    {
        foreach (var name in names)
            Assert.True(Engine.Find(name).activeSelf == expected, $"{name} should be {(expected ? "active" : "inactive")}");
    }
}
