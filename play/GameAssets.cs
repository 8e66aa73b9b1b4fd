using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's assets made in code in place of asset files; sprites and animations are blank placeholders.
/// </summary>
public class GameAssets
{
    public Spell fireball;
    public Spell thunder;
    public Spell heal;
    public Enemy goblin;
    public Enemy wolf;
    public PotionObject healthPotion;
    public ItemDatabaseObject database;
    public InventoryObject inventory;
    public AnimatorOverrideController attackAnimation;
    public GameObject goblinPrefab;
    public GameObject spellButtonPrefab;
    public GameObject itemButtonPrefab;

    public GameAssets()
    {
        this.attackAnimation = new AnimatorOverrideController { name = "attack" };
        this.fireball = this.MakeSpell("fireball", "Fireball", 0, 6, 0, 100, "heat", "enemy", 3);
        this.thunder = this.MakeSpell("thunder", "Thunder", 4, 0, 0, 100, "lightning", "enemy", 4);
        this.heal = this.MakeSpell("heal", "Heal", 0, 0, 0, 100, "holy", "self", 2);
        this.heal.heal = 4;

        // Slower than the player (speed 10); one win gives the 100 exp of a level-up.
        this.goblin = MakeEnemy("Goblin", 3, 5, 5, 0, 0, 100);
        this.goblin.attack1 = MakeAttack("Club", 2, 0, 100);
        this.goblin.attack2 = MakeAttack("Bite", 3, 0, 100);
        // Faster than the player, with armour and a heat resistance.
        this.wolf = MakeEnemy("Wolf", 12, 10, 15, 1, 50, 50);
        this.wolf.attack1 = MakeAttack("Claw", 4, 0, 100);
        this.wolf.attack2 = MakeAttack("Fire Breath", 0, 3, 90);

        this.healthPotion = Asset<PotionObject>("HealthPotion");
        this.healthPotion.sprite = new Sprite { name = "potion" };
        this.healthPotion.restoredHealth = 5;
        this.healthPotion.restoredMana = 5;
        this.healthPotion.exp = 10;
        this.healthPotion.description = "Restores health and mana.";
        this.database = Asset<ItemDatabaseObject>("Database");
        this.database.Items = new ItemObject[] { this.healthPotion };
        // Unity calls this when it loads the asset.
        ((ISerializationCallbackReceiver)this.database).OnAfterDeserialize();
        this.inventory = Asset<InventoryObject>("Inventory");
        this.inventory.savePath = "/inventory.Save";
        this.inventory.database = this.database;
        this.inventory.Container = new Inventory();

        this.goblinPrefab = Engine.Prefab("Goblin");
        this.goblinPrefab.tag = "Enemy";
        Scenes.SetGUID(this.goblinPrefab.AddComponent<UniqueID>(), "7d1c0c2e-5b1a-4a39-9a51-0f3c1e6b2a01");
        this.goblinPrefab.AddComponent<WorldEnemy>().enemy = this.goblin;

        this.spellButtonPrefab = Engine.Prefab("SpellButton");
        this.spellButtonPrefab.AddComponent<Image>();
        this.spellButtonPrefab.AddComponent<Button>();
        Scenes.Label("Text", this.spellButtonPrefab.transform, "");

        this.itemButtonPrefab = Engine.Prefab("ItemButton");
        this.itemButtonPrefab.AddComponent<Image>();
        this.itemButtonPrefab.AddComponent<Button>();
        this.itemButtonPrefab.AddComponent<InventoryItem>();
        Scenes.Label("Name", this.itemButtonPrefab.transform, "");
        Scenes.Label("Amount", this.itemButtonPrefab.transform, "");
    }

    private static T Asset<T>(string name) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    private Spell MakeSpell(string assetName, string spellName, int physical, int heat, int cold, int accuracy, string element, string target, int manaCost)
    {
        Spell spell = Asset<Spell>(assetName);
        spell.spellName = spellName;
        spell.physicalDamage = physical;
        spell.heatDamage = heat;
        spell.coldDamage = cold;
        spell.accuracy = accuracy;
        spell.element = element;
        spell.target = target;
        spell.manaCost = manaCost;
        spell.animation = new AnimatorOverrideController { name = assetName + "Animation" };
        return spell;
    }

    private static Enemy MakeEnemy(string enemyName, int health, int evasion, int speed, int armor, int heatResistance, int exp)
    {
        Enemy enemy = Asset<Enemy>(enemyName);
        enemy.EnemyName = enemyName;
        enemy.sprite = new Sprite { name = enemyName + "Sprite" };
        enemy.maxHealth = health;
        enemy.currentHealth = health;
        enemy.evasion = evasion;
        enemy.speed = speed;
        enemy.armor = armor;
        enemy.heatResistance = heatResistance;
        enemy.exp = exp;
        return enemy;
    }

    private static EnemyAttack MakeAttack(string attackName, int physical, int heat, int accuracy)
    {
        EnemyAttack attack = Asset<EnemyAttack>(attackName);
        attack.atttackName = attackName;
        attack.physicalDamage = physical;
        attack.heatDamage = heat;
        attack.accuracy = accuracy;
        attack.target = "player";
        attack.animation = new AnimatorOverrideController { name = attackName + "Animation" };
        return attack;
    }
}
