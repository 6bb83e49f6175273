/*
 * Base for the level and menu tests. In xUnit its constructor runs before every test, so each one
 * gets a reset engine, empty PlayerPrefs, a cleared reward flag and freshly registered scenes. The
 * helpers load the menu or Level1 with one frame and return the controller the scene builder set.
 * Other helpers capture console output, count event firings after a given point, and count clips
 * played on a component's AudioSource.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with no saved progress, the example's scenes registered.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        ConsoliAds.rewardWatched = false;
        Scenes.Register();
    }

    protected static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        return Scenes.Make(name, parent, active, tag);
    }

    protected static MainMenuController Menu()
    {
        SceneManager.LoadScene(Scenes.Menu);
        Engine.Frame();
        return Scenes.menu;
    }

    protected static GameManager Level()
    {
        SceneManager.LoadScene("Level1");
        Engine.Frame();
        return Scenes.gameManager;
    }

    protected static Collider Player
    {
        get { return GameObject.Find("Player").GetComponent<Collider>(); }
    }

    protected static string Logged(Action action)
    {
        // Console output is restored in finally, so an action that throws still leaves Console
        // writing to its old target and the exception reaches the test.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    // How often the event fired from now on.
    protected static Func<int> Counter(UnityEvent trigger)
    {
        int count = 0;
        // The listener and the returned function share the captured local, so each read gives the
        // current total.
        trigger.AddListener(() => count++);
        return () => count;
    }

    protected static int Played(Component source, string clip)
    {
        // Null entries are skipped before names are compared, so two Tap plays give 2.
        return source.GetComponent<AudioSource>().oneShots.Count(c => c && c.name == clip);
    }

    protected static string TextOf(GameObject go)
    {
        return go.GetComponentInChildren<Text>().text;
    }
}
