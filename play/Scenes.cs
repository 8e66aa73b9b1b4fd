using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene builders for build indexes 0 to 3, in place of Unity's scene files: they make the objects,
/// wire the scripts' fields and buttons, and set the GUIDs as a scene file does.
/// </summary>
public static class Scenes
{
    public static void Register(GameAssets assets)
    {
        Engine.AddScene(0, () => Menu(assets));
        Engine.AddScene(1, () => World(assets));
        Engine.AddScene(2, () => BattleScene(assets));
        Engine.AddScene(3, () => Status(assets));
    }

    private static void Menu(GameAssets assets)
    {
        Make("PlayerStats", null).AddComponent<PlayerStats>().inventory = assets.inventory;
        GlobalSpellList spells = Make("GlobalSpellList", null).AddComponent<GlobalSpellList>();
        spells.fireball = assets.fireball;
        spells.thunder = assets.thunder;
        spells.heal = assets.heal;
        Make("WorldData", null).AddComponent<WorldData>();
        MenuScript menu = Make("Menu", null).AddComponent<MenuScript>();
        MakeButton("Start", Make("Canvas", null).transform, menu.LoadWorld);
    }

    private static void World(GameAssets assets)
    {
        GameObject player = Make("Player", null);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<MovementController>();
        WorldPlayer worldPlayer = player.AddComponent<WorldPlayer>();
        worldPlayer.entrancePoint = Make("EntrancePoint", null);
        worldPlayer.entrancePoint.transform.position = new Vector2(0, -4);

        SpawnController spawnController = Make("SpawnController", null).AddComponent<SpawnController>();
        spawnController.spawnerList = new List<EnemySpawner> { Spawner(assets, -3, 3), Spawner(assets, 3, 3) };

        GameObject wolf = Make("Wolf", null);
        wolf.tag = "Enemy";
        wolf.transform.position = new Vector2(6, 0);
        SetGUID(wolf.AddComponent<UniqueID>(), "3f0e9a7c-1d2b-4c5e-8f60-7a8b9c0d1e02");
        wolf.AddComponent<WorldEnemy>().enemy = assets.wolf;

        Potion(assets, "Potion1", -2, 0, "b4a1d2c3-e5f6-4789-a0b1-c2d3e4f50003");
        Potion(assets, "Potion2", 2, -2, "c5b2e3d4-f6a7-4890-b1c2-d3e4f5060004");

        Transform canvas = Make("Canvas", null).transform;
        MakeButton("Status", canvas, worldPlayer.StatusButton);
        MakeButton("Escape", canvas, worldPlayer.Escape);
    }

    private static EnemySpawner Spawner(GameAssets assets, float x, float y)
    {
        GameObject spawner = Make("EnemySpawner", null);
        spawner.transform.position = new Vector2(x, y);
        EnemySpawner enemySpawner = spawner.AddComponent<EnemySpawner>();
        enemySpawner.enemy = assets.goblinPrefab;
        return enemySpawner;
    }

    private static void Potion(GameAssets assets, string name, float x, float y, string guid)
    {
        GameObject potion = Make(name, null);
        potion.tag = "Item";
        potion.transform.position = new Vector2(x, y);
        SetGUID(potion.AddComponent<UniqueID>(), guid);
        potion.AddComponent<WorldItem>().itemData = assets.healthPotion;
    }

    private static void BattleScene(GameAssets assets)
    {
        Transform canvas = Make("Canvas", null).transform;
        Battle battle = Make("Battle", null).AddComponent<Battle>();
        battle.attackAnimation = assets.attackAnimation;
        battle.spellButtonPrefab = assets.spellButtonPrefab;
        battle.enemyNameUI = Label("EnemyName", canvas, "");
        battle.enemyHealthUI = Label("EnemyHealth", canvas, "");
        battle.playerHealthUI = Label("PlayerHealth", canvas, "");
        battle.manaUI = Label("Mana", canvas, "");
        battle.enemySprite = Make("EnemySprite", canvas);
        battle.enemySprite.AddComponent<Image>();
        battle.enemySpriteAnimation = Effect("EnemyEffect", canvas);
        battle.playerSpriteAnimation = Effect("PlayerEffect", canvas);

        battle.actionTextPanel = Make("ActionTextPanel", canvas);
        battle.actionText = Label("ActionText", battle.actionTextPanel.transform, "");
        battle.actionTextPanel.SetActive(false);

        battle.buttons = Make("Buttons", canvas);
        MakeButton("Attack", battle.buttons.transform, battle.AttackButton);
        MakeButton("Magic", battle.buttons.transform, battle.MagicButton);
        MakeButton("Escape", battle.buttons.transform, battle.Escape);

        battle.magicWindow = Make("MagicWindow", canvas);
        battle.panelToAttachSpellButtonsTo = Make("SpellPanel", battle.magicWindow.transform);
        battle.magicWindow.SetActive(false);
    }

    private static GameObject Effect(string name, Transform parent)
    {
        GameObject effect = Make(name, parent);
        effect.AddComponent<Animator>();
        effect.SetActive(false);
        return effect;
    }

    private static void Status(GameAssets assets)
    {
        Transform canvas = Make("Canvas", null).transform;
        StatusUI status = Make("StatusUI", null).AddComponent<StatusUI>();
        status.itemButtonPrefab = assets.itemButtonPrefab;
        status.statusWindow = Make("StatusWindow", canvas);
        status.levelUI = Label("Level", status.statusWindow.transform, "");
        status.expUI = Label("Exp", status.statusWindow.transform, "");
        status.healthUI = Label("Health", status.statusWindow.transform, "");
        status.manaUI = Label("Mana", status.statusWindow.transform, "");
        status.inventoryWindow = Make("InventoryWindow", canvas);
        status.panelToAttachButtonsTo = Make("ItemPanel", status.inventoryWindow.transform);

        MakeButton("Status", canvas, status.StatusButton);
        MakeButton("Inventory", canvas, status.InventoryButton);
        MakeButton("Save", canvas, status.SaveButton);
        MakeButton("Load", canvas, status.LoadButton);
        MakeButton("Back", canvas, status.BackButton);
        MakeButton("Exit", canvas, status.ExitButton);
    }

    // A scene file stores each UniqueID's GUID; this sets it the way the file is read.
    public static void SetGUID(UniqueID uniqueID, string guid)
    {
        JsonUtility.FromJsonOverwrite("{\"objectGUID\":\"" + guid + "\"}", uniqueID);
    }

    public static GameObject Label(string name, Transform parent, string text)
    {
        GameObject label = Make(name, parent);
        label.AddComponent<Text>().text = text;
        return label;
    }

    private static void MakeButton(string name, Transform parent, UnityAction onClick)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>().onClick.AddListener(onClick);
        Label("Text", button.transform, name);
    }

    private static GameObject Make(string name, Transform parent)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        return made;
    }
}
