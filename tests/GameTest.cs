using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the scripts' singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game from scene 0 through the start, with its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string folder;

    protected GameTest()
    {
        folder = Directory.CreateTempSubdirectory("rpg-test").FullName;
        Application.persistentDataPath = folder;
        Game.New();
    }

    protected static GameAssets Assets
    {
        get { return Game.Assets; }
    }

    protected static PlayerStats Player
    {
        get { return PlayerStats.Instance; }
    }

    protected string SaveFile
    {
        get { return folder + Assets.inventory.savePath; }
    }

    // Runs the start's commands and returns the last screen.
    protected static string Do(params string[] commands)
    {
        string screen = "";
        foreach (string command in commands)
        {
            screen = Game.Command(command);
        }
        return screen;
    }

    // Evasion 0: the player's rolls never miss the goblin.
    protected static void GoblinNeverDodging(int health)
    {
        Assets.goblin.evasion = 0;
        Assets.goblin.maxHealth = Assets.goblin.currentHealth = health;
    }

    // Enemy attacks that always hit (player evasion 0) or always miss (accuracy 1 against evasion 10).
    protected static void EnemyAlways(Enemy enemy, bool hits)
    {
        enemy.attack2 = enemy.attack1;
        if (hits)
        {
            PlayerStats.Instance.Evasion = 0;
        }
        else
        {
            enemy.attack1.accuracy = 1;
        }
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }
}
