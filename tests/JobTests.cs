/*
 * Plays the game end to end through the text commands click, touch, move and wait, and checks the
 * last screen Do returns along with the player, inventory and world state. Each test starts from a
 * fresh game at scene 0 with its own save folder, set up by GameTest, and where a battle needs
 * fixed results it pins the hits and misses with GoblinNeverDodging or EnemyAlways. In battle,
 * waits step through the timed messages: first the player's result, then the enemy's answer, and
 * only after a further wait do the buttons come back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the start's commands.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartGameShowsWorldWithTheThreeSpells()
    {
        // After the start the spell list holds exactly these three assets, in this order.
        Assert.Contains("== scene 1 ==", Do("click Start"));
        Assert.Equal(new[] { Assets.fireball, Assets.thunder, Assets.heal }, Player.spellList);
    }

    [Fact]
    public void WalkMovesThreeUnitsASecondAndStops()
    {
        // Moving at 3 units a second for 1 second from the origin ends at (3, 0).
        Assert.Contains("Player Player at (3.00, 0.00)", Do("click Start", "move 1 0 1"));
        // A diagonal input is normalised to about (0.707, 0.707), so one more second adds 2.12 on
        // each axis; the extra wait shows the player does not keep going once the move ends.
        Assert.Contains("Player Player at (5.12, 2.12)", Do("move 1 1 1", "wait 1"));
    }

    [Fact]
    public void EnemiesSpawnAtTheSpawnersOnceASession()
    {
        string world = Do("click Start");
        Assert.Contains("Enemy Goblin(Clone) at (-3.00, 3.00)", world);
        Assert.Contains("Enemy Goblin(Clone) at (3.00, 3.00)", world);
        // After Status and Back the world scene loads again, but the spawners add no goblins a
        // second time.
        Assert.DoesNotContain("Goblin", Do("click Status", "click Back"));
    }

    [Fact]
    public void PickingUpAnItemPutsItInTheInventoryForGood()
    {
        // The touched potion leaves the world at once, and after the scene is reloaded through
        // Status and Back it is still gone while the untouched Potion2 remains.
        Assert.DoesNotContain("Potion1", Do("click Start", "touch Potion1"));
        Assert.Same(Assets.healthPotion, Assets.inventory.Container.Items.Single().item);
        string world = Do("click Status", "click Back");
        Assert.DoesNotContain("Potion1", world);
        Assert.Contains("Potion2", world);
    }

    [Fact]
    public void MeetingAnEnemyStartsTheBattle()
    {
        string battle = Do("click Start", "touch Wolf");
        Assert.Contains("== scene 2 ==", battle);
        Assert.Contains("Wolf\nEnemy Health: 12 / 12\nPlayer Health: 10 / 10\nMana 10 / 10", battle);
        Assert.Contains("[Fireball]", Do("click Magic"));
    }

    [Fact]
    public void ARoundHitsBothSidesAndHidesTheButtons()
    {
        // The goblin has 5 health and cannot dodge, and EnemyAlways makes its Club always hit, so
        // one round is fixed: the player's 1 damage takes it to 4 / 5, and the Club's 1 damage
        // takes the player to 9 / 10.
        GoblinNeverDodging(5);
        Do("click Start");
        EnemyAlways(Assets.goblin, true);
        string attack = Do("touch Goblin", "click Attack");
        Assert.Contains("You deal 1 damage", attack);
        // The buttons stay hidden while the round plays out and return only after the enemy's
        // answer and another wait.
        Assert.DoesNotContain("[Attack]", attack);
        string answer = Do("wait 2");
        Assert.Contains("Enemy Health: 4 / 5", answer);
        Assert.Contains("Player Health: 9 / 10", answer);
        Assert.Contains("The Enemy attacks you with Club and deals 1 damage", answer);
        Assert.Contains("[Attack]", Do("wait 2"));
    }

    [Fact]
    public void CastingASpellDealsDamageOrHealsAndSpendsMana()
    {
        // Fireball deals 6 to the 10-health goblin, leaving 4. Heal adds 4 to the player's 8, but
        // health stops at the maximum of 10. Mana falls by 3 for Fireball and by 2 for Heal, from
        // 10 to 5.
        GoblinNeverDodging(10);
        Do("click Start");
        EnemyAlways(Assets.goblin, false);
        Player.PlayerCurrentHealth = 8;
        Assert.Contains("You deal 6 damage with Fireball", Do("touch Goblin", "click Magic", "click Fireball"));
        Assert.Contains("Enemy Health: 4 / 10", Do("wait 4"));
        Assert.Contains("You heal yourself for 4", Do("click Magic", "click Heal"));
        Assert.Contains("Player Health: 10 / 10\nMana 5 / 10", Do("wait 4"));
        Assert.Equal(5, Player.CurrentMana);
    }

    [Fact]
    public void WinningGivesExperienceALevelAndKeepsTheEnemyDead()
    {
        // A 1-health goblin dies to the first hit. Its 100 experience fills the 100 that level 1
        // needs, so the player reaches level 2 with 0 left over, the next level needs 200, and
        // maximum health rises to 15.
        GoblinNeverDodging(1);
        Do("click Start", "move 1 0 1");
        string guid = Assets.goblinPrefab.GetComponent<UniqueID>().GUID;
        Assert.Contains("You gain 100 Experience", Do("touch Goblin", "click Attack", "wait 2"));
        Assert.Contains("You gain a new Level", Do("wait 2"));
        Assert.Contains("You Win", Do("wait 2"));
        // Each message takes its own 2-second wait. Then the world returns with the player at (3,
        // 0), where they walked to before the battle.
        Assert.Contains("Player Player at (3.00, 0.00)", Do("wait 2"));
        Assert.Equal(new[] { 2, 0, 200, 15 }, new[] { Player.CurrentLevel, Player.CurrentExp, Player.MaxExp, Player.PlayerMaxHealth });
        // The defeat is stored in WorldData, tagged dead, under the GUID read from the goblin
        // prefab.
        Assert.True(WorldData.Instance.GetObjectData(guid).ContainsTag("dead"));
    }

    [Fact]
    public void LosingReturnsToTheMenuWithTenHealth()
    {
        Do("click Start");
        EnemyAlways(Assets.wolf, true);
        // With 1 health and a wolf that always hits, the first enemy answer kills the player.
        Player.PlayerCurrentHealth = 1;
        Assert.Contains("Youre Dead", Do("touch Wolf", "click Attack", "wait 0.1"));
        Assert.Contains("== scene 0 ==", Do("wait 1"));
        // Dying returns to scene 0 with health set back to 10. Starting again leaves the spell
        // list at 3, not doubled.
        Assert.Equal(10, Player.PlayerCurrentHealth);
        Do("click Start");
        Assert.Equal(3, Player.spellList.Count);
    }

    [Fact]
    public void EscapingABattleReturnsToTheEntranceWithHealthKept()
    {
        GoblinNeverDodging(5);
        Do("click Start", "move 1 0 1");
        EnemyAlways(Assets.goblin, true);
        // One round costs the player 1 health from the Club. Escape then puts the player at the
        // entrance (0, -4), not at (3, 0) where the battle began. It keeps the 9 health and clears
        // the escaped flag.
        string world = Do("touch Goblin", "click Attack", "wait 4", "click Escape");
        Assert.Contains("Player Player at (0.00, -4.00)", world);
        Assert.Equal(9, Player.PlayerCurrentHealth);
        Assert.False(Player.GetEscaped());
    }

    [Fact]
    public void StatusShowsThePlayersValues()
    {
        Do("click Start");
        Player.CurrentExp = 40;
        Player.CurrentMana = 6;
        string status = "Level: 1\nExp: 40 / 100\nHealth: 10 / 10\nMana: 6 / 10";
        Assert.Contains(status, Do("click Status"));
        // Inventory hides the status text, and Status shows it again with the same values.
        Assert.DoesNotContain("Level", Do("click Inventory"));
        Assert.Contains(status, Do("click Status"));
    }

    [Fact]
    public void UsingAPotionRestoresCappedAndRemovesTheLastButton()
    {
        // The two pickups stack into one slot of 2. Each use adds 5 health and 10 experience and
        // tops mana up, all capped at the maximum: 3 health becomes 8 and 8 mana becomes 10, then
        // 8 health becomes 10 while experience reaches 20. Using the last potion removes both the
        // button and the slot.
        Do("click Start", "touch Potion1", "touch Potion2");
        Player.PlayerCurrentHealth = 3;
        Player.CurrentMana = 8;
        Assert.Contains("[HealthPotion 2]", Do("click Status", "click Inventory"));
        Assert.Contains("[HealthPotion 1]", Do("click HealthPotion"));
        Assert.Equal(new[] { 8, 10, 10 }, new[] { Player.PlayerCurrentHealth, Player.CurrentMana, Player.CurrentExp });
        Assert.DoesNotContain("HealthPotion", Do("click HealthPotion"));
        Assert.Equal(new[] { 10, 20 }, new[] { Player.PlayerCurrentHealth, Player.CurrentExp });
        Assert.Empty(Assets.inventory.Container.Items);
    }

    [Fact]
    public void SaveAndLoadBringTheSlotsBack()
    {
        // Save writes the slot, with item ID 0, to the save file. After the potion is used up,
        // Load brings back the slot with the same asset. Using it again gives a second 10
        // experience, 20 in all.
        Do("click Start", "touch Potion1", "click Status", "click Inventory", "click Save");
        Assert.Contains("\"ID\": 0", File.ReadAllText(SaveFile));
        Do("click HealthPotion");
        Assert.Empty(Assets.inventory.Container.Items);
        Assert.Contains("[HealthPotion 1]", Do("click Load"));
        Assert.Same(Assets.healthPotion, Assets.inventory.Container.Items.Single().item);
        Do("click HealthPotion");
        Assert.Equal(20, Player.CurrentExp);
    }

    [Fact]
    public void BackReturnsToTheSavedPosition()
    {
        // Opening Status leaves the world, and Back puts the player where they stood when they
        // left, at (3, 0).
        Do("click Start", "move 1 0 1", "click Status");
        Assert.Contains("Player Player at (3.00, 0.00)", Do("click Back"));
    }

    [Fact]
    public void ExitEndsTheGameAndClearsTheInventory()
    {
        // Exit shows the end screen, asks the engine to quit and empties the inventory on the way
        // out.
        Assert.Contains("The game has ended.", Do("click Start", "touch Potion1", "click Status", "click Exit"));
        Assert.True(Engine.HasQuit);
        Assert.Empty(Assets.inventory.Container.Items);
    }

    [Fact]
    public void EscapeInTheWorldGoesToTheEntrance()
    {
        // In the world, Escape moves the player straight to the entrance at (0, -4).
        Assert.Contains("Player Player at (0.00, -4.00)", Do("click Start", "move 1 0 1", "click Escape"));
    }
}
