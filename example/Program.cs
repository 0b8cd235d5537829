// The engine's part, in short: loads build scene 0 (or the one named), then plays one typed command a
// line, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine(Display());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
            Console.WriteLine(Display());
        }
    }

    public static void Load(int sceneBuildIndex)
    {
        SceneManager.LoadScene(sceneBuildIndex);
        Run("frames 1");
    }

    // Each command takes a frame; a frame that loads a scene is followed by the new scene's first.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        int frames = 1;
        if (words[0] == "frames") frames = int.Parse(words[1]);
        else if (words[0] == "tilt") Input.acceleration.x = float.Parse(words[1]);
        else if (words[0] == "gui") GUI.pressed = line.Trim().Substring(4);
        else Click(words);
        for (int i = 0; i < frames; i++)
            if (SceneManager.Frame()) SceneManager.Frame();
    }

    // A button (a public method) or the physics (an On... message), on the first active component of the type.
    static void Click(string[] words)
    {
        Type type = typeof(Menu).Assembly.GetType(words[0]);
        bool callable = type != null && words.Length > 1 && (words[1].StartsWith("On") || type.GetMethod(words[1]) != null);
        Component target = callable ? (Component)Object.FindObjectsOfType(type).FirstOrDefault() : null;
        if (target == null)
        {
            Console.WriteLine("No active " + words[0] + " with a public " + (words.Length > 1 ? words[1] : "method"));
            return;
        }
        object value = words.Length < 3 ? null : words[1].StartsWith("OnTrigger") ? Tagged(words[2]) : int.Parse(words[2]);
        target.gameObject.SendMessage(words[1], words[1] == "OnCollisionEnter" ? new Collision() : value);
    }

    static Collider Tagged(string tag)
    {
        GameObject other = new GameObject(tag) { tag = tag };
        Object.Destroy(other);
        return other.AddComponent<Collider>();
    }

    // The scene's index, each shown text, each button that is off, each named sprite shown, each body's
    // place and centre of mass, each wheel's torque and steer, each camera on, and the GUI's labels.
    public static string Display()
    {
        List<string> lines = new List<string> { "scene " + SceneManager.buildIndex };
        foreach (Component c in Object.FindObjectsOfType(typeof(Component)))
        {
            if (c is Text text) lines.Add(c.gameObject.name + ": " + text.text);
            if (c is Button button && !button.interactable) lines.Add(c.gameObject.name + ": off");
            if (c is Image image && !string.IsNullOrEmpty(image.sprite?.name)) lines.Add(c.gameObject.name + ": " + image.sprite.name);
            if (c is Rigidbody body)
                lines.Add(c.gameObject.name + ": x " + Number(body.position.x) + ", z " + Number(body.position.z)
                    + ", centre of mass y " + Number(body.centerOfMass.y) + ", z " + Number(body.centerOfMass.z));
            if (c is WheelCollider wheel) lines.Add(c.gameObject.name + ": torque " + Number(wheel.motorTorque) + ", steer " + Number(wheel.steerAngle));
            if (c is Camera || c is AutoCam) lines.Add(c.gameObject.name + ": on");
        }
        lines.AddRange(GUI.labels);
        return string.Join(Environment.NewLine, lines);
    }

    // One decimal, with no minus on a value that rounds to zero.
    static string Number(float value)
    {
        return (MathF.Round(value, 1) + 0f).ToString("0.0");
    }
}
