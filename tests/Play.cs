// Shared by the tests: each test plays through host/'s shell with a data folder of its own.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory("farm-test").FullName;

    // Starts the game as a player would; with tutorialDone the tutorial flag is saved first.
    protected void Launch(bool tutorialDone)
    {
        Application.persistentDataPath = data;
        if (tutorialDone) PlayerPrefs.SetInt("tutorial", 1);
        Shell.Start(data);
        Do("wait 5");
        Assert.Equal(tutorialDone ? "Gameplay" : "Tutorial", SceneManager.GetActiveScene().name);
    }

    protected static string Do(params string[] lines) => string.Concat(lines.Select(Shell.Do));

    // The object at a path from the scene's root, inactive ones included.
    protected static GameObject Obj(string path) => Shell.Find(path).Single();

    protected static T Get<T>(string path) => Obj(path).GetComponent<T>();

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(data, true);
    }
}
