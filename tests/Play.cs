/*
 * Base for the scene tests. Each instance gets its own temporary folder as the save location,
 * starts the scene there, feeds it input lines, and reads the saved XML back. Dispose deletes the
 * folder after the test. Parallel runs are disabled because tests share static state such as
 * Collector, Engine.objects and UnityPlayer.loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    /// <summary>
    /// A new Guid per instance keeps one test's save files away from another's.
    /// </summary>
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "kungfu-tests", Guid.NewGuid().ToString());

    public void Dispose()
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    protected void Start(int coins = 0)
    {
        // With no coins, no file is written, so the game starts from defaults unless an earlier
        // Start in the same test already saved into this folder.
        if (coins > 0)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "gamedata.xml"), "<GameData><coins>" + coins + "</coins></GameData>");
        }
        Scene.Start(folder);
    }

    protected static void Enter(params string[] lines)
    {
        foreach (string line in lines)
        {
            Scene.Enter(line);
        }
    }

    protected GameData Saved(string fileName = "gamedata.xml")
    {
        using (FileStream stream = File.OpenRead(Path.Combine(folder, fileName)))
        {
            return (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
        }
    }

    protected static Player Player
    {
        get { return Collector.playerComponent; }
    }

    protected static Enemies Coming(int side, int moves)
    {
        // First takes the first inactive enemy and throws if every enemy is active.
        Enemies enemy = Collector.GameplayComponent.enemies.First(e => !e.characterController.gameObject.activeSelf);
        // side times 5 places the enemy at x = 5 or -5, and a facing of -side turns it toward the
        // centre.
        enemy.Wakeup(new Vector3(side * 5, 0, 0), -side);
        for (int i = 0; i < moves; i++)
        {
            enemy.Move();
        }
        return enemy;
    }

    protected static T Find<T>(string name) where T : Component
    {
        // With no object of that name, Find returns null and GetComponent throws.
        return Engine.objects.Find(go => go.name == name).GetComponent<T>();
    }
}
