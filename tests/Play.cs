using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// PlayerPrefs and the scripts' static fields are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene from the example's builders and plays commands, as the start does.
public abstract class Play
{
    protected static void Load(int scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        C_SceneGame.m_iMotorBikeSelected = 0;
        Info.mCurrentMap = 4;
        Time.timeScale = 1;
        Input.acceleration = Vector3.zero;
        Scenes.Register();
        Program.Load(scene);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    // What the commands write to standard output.
    protected static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // The active object of that name in the loaded scene.
    protected static GameObject Get(string name)
    {
        return SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    protected static bool Shown(string name)
    {
        return Get(name) != null;
    }

    protected static string Text(string name)
    {
        return Get(name).GetComponent<Text>().text;
    }

    protected static bool On(string button)
    {
        return Get(button).GetComponent<Button>().interactable;
    }

    protected static T Find<T>()
    {
        return (T)(object)Object.FindObjectsOfType(typeof(T))[0];
    }

    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }
}
