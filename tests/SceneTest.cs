using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no save and loads a scene that the example builds, as the engine would.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        GameData.audioEnabled = 1;
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frames(1);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static MovingObject Segment(int index)
    {
        return UnityEngine.Object.FindObjectsOfType<MovingObject>().Where(m => m.type == ObjectType.Background).ElementAt(index);
    }

    protected static MovingObject Pickup(int segment, string name)
    {
        return Segment(segment).GetComponentsInChildren<MovingObject>(true).First(m => m.gameObject.name == name);
    }

    /// <summary>
    /// What the game prints (its Debug.Log lines and the achievements reported) while the action runs.
    /// </summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
