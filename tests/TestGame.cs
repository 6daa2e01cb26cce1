using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the player does, in a fresh data folder, with the game's static events
/// cleared so that no handler of an earlier test is left.
/// </summary>
public class TestGame : IDisposable
{
    public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "freekick-tests", Guid.NewGuid().ToString("N"));

    public TestGame(int seed = 1)
    {
        Host.Reset();
        ClearStaticEvents();
        UnityEngine.Random.InitState(seed);
        Program.Start(DataFolder);
    }

    /// <summary>
    /// Leaves the running game and starts the program again on the same data folder.
    /// </summary>
    public void Restart()
    {
        Host.Reset();
        ClearStaticEvents();
        Program.Start(DataFolder);
    }

    public string Run(params string[] commands)
    {
        return string.Join("\n", commands.Select(Program.Execute));
    }

    public static T Get<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    private static void ClearStaticEvents()
    {
        foreach (var type in typeof(GameManager).Assembly.GetTypes().Where(v => !v.ContainsGenericParameters))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(null, null);
                }
            }
        }
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}
