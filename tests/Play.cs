using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays scenes as the player does, on one engine, and keeps what it prints.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter Output = new StringWriter();

    protected Play()
    {
        Console.SetOut(Output);
    }

    /// <summary>
    /// A new run: the device from the options, detected again, and the scene; the tutorials count
    /// as seen unless asked for.
    /// </summary>
    protected static void Start(AppController.Scenes scene, bool seenTutorials = true, params string[] options)
    {
        Player.Setup(options);
        Redetect();
        AppController.ShouldFadeInSceneOnStart = false;
        if (seenTutorials)
        {
            PersistenceController.SetHasSeenExteriorTutorial();
            PersistenceController.SetHasSeenInteriorTutorial();
        }
        Scenes.Load(scene);
        Engine.Step();
    }

    /// <summary>
    /// The device type as the class's first use detects it.
    /// </summary>
    protected static void Redetect() => GuiDeviceController.DeviceType = (GuiDeviceController.DeviceTypes)typeof(GuiDeviceController)
        .GetMethod("GetDeviceType", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Run(command);
        }
    }

    protected static T Get<T>(string path) where T : class => Player.Find(path, false).GetComponent<T>();

    protected static bool Active(string path) => Player.Find(path, false).activeInHierarchy;

    protected static float Z(string path) => Player.Find(path, false).transform.localPosition.z;
}
