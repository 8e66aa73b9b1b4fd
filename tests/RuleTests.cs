/*
 * Pins single rules of the game with chosen numbers: damage after armour and resistances, rolls
 * against evasion, which side acts first, the mana cost check, and how the inventory stacks,
 * removes and reloads items. The battle tests change asset values before or just after click Start
 * and read each result from the screen text. The inventory tests call InventoryObject directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: resistances, hits and misses, turn order, mana and the inventory.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ResistancesSubtractArmourFlatAndPercentPerPartFlooredAndTruncated()
    {
        Enemy wolf = Assets.wolf;
        wolf.evasion = 0;
        wolf.maxHealth = wolf.currentHealth = 20;
        // Armour 5 takes the 2 physical damage below zero, and 150% cold resistance takes the 5
        // cold damage below zero; both stop at 0.
        wolf.armor = 5;
        wolf.coldResistance = 150;
        Spell fireball = Assets.fireball;
        fireball.physicalDamage = 2;
        fireball.heatDamage = 7;
        fireball.coldDamage = 5;
        fireball.heal = 1;
        wolf.attack1.physicalDamage = 0;
        wolf.attack1.heatDamage = 2;
        Do("click Start");
        EnemyAlways(wolf, true);
        // Player armour 1 against 0 physical stays 0; 2 heat passes whole.
        Assert.Contains("deals 2 damage", Do("touch Wolf", "click Magic", "click Fireball"));
        // 0 + 3 (7 less 50%) + 0 + 1 heal.
        Assert.Contains("You deal 4 damage with Fireball", Do("wait 2"));
        // The wolf goes from 20 to 16 after 4 damage, and the player from 10 to 8 after the wolf's
        // 2 heat.
        Assert.Contains("Enemy Health: 16 / 20\nPlayer Health: 8 / 10", Do("wait 2"));
    }

    [Fact]
    public void RollsBelowEvasionMiss()
    {
        // With accuracy 1 against evasion 2, every player roll falls below the goblin's evasion.
        // The goblin's accuracy of 1 against the player's 10 misses as well.
        Assets.goblin.evasion = 2;
        Assets.goblin.currentHealth = 1;
        Player.Accuracy = 1;
        Assets.fireball.accuracy = 1;
        Do("click Start");
        EnemyAlways(Assets.goblin, false);
        Assert.Contains("Your attack missed", Do("touch Goblin", "click Attack"));
        Assert.Contains("The Enemies Attack Missed", Do("wait 2"));
        Assert.Contains("Your Fireball missed", Do("wait 2", "click Magic", "click Fireball"));
        // Neither miss changes health, yet the missed Fireball still costs its 3 mana, leaving 7.
        Assert.Contains("Enemy Health: 1 / 3\nPlayer Health: 10 / 10\nMana 7 / 10", Do("wait 4"));
    }

    [Fact]
    public void AFasterEnemyStrikesFirstAndItsDefeatStillGivesALevel()
    {
        // The wolf acts before the player, so its Claw lands first for 3 (10 to 7). Thunder's 3
        // damage then kills the 3-health wolf, and its 100 experience gives level 2 while current
        // health stays at 7.
        Assets.wolf.evasion = 0;
        Assets.wolf.currentHealth = 3;
        Assets.wolf.exp = 100;
        Do("click Start");
        EnemyAlways(Assets.wolf, true);
        Assert.Contains("The Enemy attacks you with Claw and deals 3 damage", Do("touch Wolf", "click Magic", "click Thunder"));
        Assert.Contains("You deal 3 damage with Thunder", Do("wait 2"));
        Assert.Contains("You Win", Do("wait 6"));
        string world = Do("wait 2");
        Assert.DoesNotContain("Wolf", world);
        Assert.Equal(new[] { 2, 0, 7 }, new[] { Player.CurrentLevel, Player.CurrentExp, Player.PlayerCurrentHealth });
        // The beaten wolf is absent both on the return and after the world scene is loaded again.
        Assert.DoesNotContain("Wolf", Do("click Status", "click Back"));
    }

    [Fact]
    public void ASpellCostingMoreThanTheManaLeftIsRefused()
    {
        Do("click Start");
        EnemyAlways(Assets.goblin, false);
        // Fireball costs 3, more than the 2 left, so it is refused: the turn passes with no damage
        // either way and the buttons come back after a second. Heal costs exactly 2 and is
        // allowed, leaving 0.
        Player.CurrentMana = 2;
        string refused = Do("touch Goblin", "click Magic", "click Fireball");
        Assert.Contains("You dont have enought Mana", refused);
        Assert.DoesNotContain("[Attack]", refused);
        string after = Do("wait 1");
        Assert.Contains("Enemy Health: 3 / 3\nPlayer Health: 10 / 10\nMana 2 / 10", after);
        Assert.Contains("[Attack]", after);
        Assert.Contains("You heal yourself for 4", Do("click Magic", "click Heal"));
        Assert.Equal(0, Player.CurrentMana);
    }

    [Fact]
    public void AddItemStacksByIdAndRemoveItemTellsWhenTheSlotIsGone()
    {
        InventoryObject inventory = Assets.inventory;
        PotionObject other = ScriptableObject.CreateInstance<PotionObject>();
        other.Id = 1;
        inventory.AddItem(Assets.healthPotion, 1);
        inventory.AddItem(other, 1);
        inventory.AddItem(Assets.healthPotion, 2);
        // Slots stack by Id: the two health potion adds make one slot of 3, beside the other
        // potion's slot of 1.
        Assert.Equal(new[] { 3, 1 }, inventory.Container.Items.Select(s => s.amount));
        // RemoveItem gives 0 when the slot is gone and 1 otherwise. An Id with no slot gives 1.
        // Taking the other potion's last unit gives 0. Taking one health potion leaves 2 and gives
        // 1.
        Assert.Equal(1, inventory.RemoveItem(1 + 98));
        Assert.Equal(0, inventory.RemoveItem(1));
        Assert.Equal(1, inventory.RemoveItem(0));
        Assert.Equal(2, inventory.Container.Items.Single().amount);
    }

    [Fact]
    public void LoadRebuildsItemsFromTheDatabaseById()
    {
        Assets.inventory.AddItem(Assets.healthPotion, 2);
        Assets.inventory.Save();
        string saved = File.ReadAllText(SaveFile);
        int potionId = Assets.healthPotion.GetInstanceID();
        // The instance ID in the file is set to 0, which no object has because the stub numbers
        // objects from 1, so Load must find the potion through the database by its item Id.
        File.WriteAllText(SaveFile, saved.Replace("\"instanceID\": " + potionId, "\"instanceID\": 0"));
        Assets.inventory.Clear();
        Assets.inventory.Load();
        InventorySlot slot = Assets.inventory.Container.Items.Single();
        Assert.Same(Assets.healthPotion, slot.item);
        Assert.Equal(2, slot.amount);
    }
}
