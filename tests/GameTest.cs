// The base of the tests: each test starts from a clean engine, fresh PlayerPrefs and the game's
// static fields as they were when the program started, with the example's scenes registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    static Dictionary<FieldInfo, object> initialStatics;

    protected GameTest()
    {
        Host.Reset();
        RestoreStatics();
        Program.Register();
    }

    // Static fields of the game and the stand-ins outlive a scene; put them back as at start.
    static void RestoreStatics()
    {
        var fields = new[] { typeof(GameSetting).Assembly, typeof(Host).Assembly }
            .SelectMany(assembly => assembly.GetTypes())
            .Where(type => !type.ContainsGenericParameters && !IsEngine(type))
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(field => !field.IsLiteral && !field.IsInitOnly);
        if (initialStatics == null)
            initialStatics = fields.ToDictionary(field => field, field => Copy(field.GetValue(null)));
        else
            foreach (var pair in initialStatics)
                pair.Key.SetValue(null, Copy(pair.Value));
    }

    // The engine's own state is Host.Reset's; the outside packages' state is restored here.
    static bool IsEngine(Type type) => type.Assembly == typeof(Host).Assembly
        && (type.Namespace ?? "").StartsWith("UnityEngine") && type.Namespace != "UnityEngine.Purchasing" && type.Namespace != "UnityEngine.Advertisements";

    static object Copy(object value) => value switch
    {
        Array array => array.Clone(),
        IList list when value.GetType().IsGenericType => Activator.CreateInstance(value.GetType(), list),
        _ => value,
    };

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    // Runs a typed command of the example and returns what it printed.
    protected static string Do(string command)
    {
        var output = new StringWriter();
        Commands.Run(command, output);
        return output.ToString();
    }

    protected static void Click(string path) => Assert.Equal("", Do("click " + path));

    protected static GameObject Find(string path) => Host.Find(path);

    protected static string TextOf(string path) => Find(path).GetComponent<Text>().text;

    protected static bool Active(string path) => Find(path) != null && Find(path).activeInHierarchy;
}
