using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the example: every static of the game and the engine goes back
/// to its declared value, then the example builds scene 0 and runs the first frame.
/// </summary>
public abstract class SceneTest
{
    // Read before any test runs; collections were empty then and are emptied again.
    private static readonly Dictionary<FieldInfo, object> declaredStatics = typeof(PlayerScript).Assembly.GetTypes()
        .Where(each => !each.IsGenericTypeDefinition)
        .SelectMany(each => each.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(each => !each.IsLiteral && !each.IsInitOnly)
        .ToDictionary(each => each, each => each.GetValue(null));

    protected SceneTest()
    {
        foreach (KeyValuePair<FieldInfo, object> declared in declaredStatics)
        {
            if (declared.Value is IList && !(declared.Value is Array))
            {
                ((IList)declared.Value).Clear();
            }
            else if (declared.Value is IDictionary)
            {
                ((IDictionary)declared.Value).Clear();
            }
            else
            {
                declared.Key.SetValue(null, declared.Value);
            }
        }
        ExampleHost.Start();
    }
    protected static string Run(params string[] commands)
    {
        string status = null;
        foreach (string command in commands)
        {
            status = ExampleHost.Execute(command);
        }
        return status;
    }

    protected static GameObject Find(string name)
    {
        return EngineHost.objects.First(each => each.name == name);
    }

    protected static PlayerScript Player
    {
        get { return Find("MainPlayer").GetComponent<PlayerScript>(); }
    }

    protected static WalkinPersonScript Person(string name)
    {
        return Find(name).GetComponent<WalkinPersonScript>();
    }
}
