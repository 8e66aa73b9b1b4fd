/*
 * Holds the player's stats, spells, inventory, world position and current encounter in a singleton
 * that survives scene loads. Battle reads its values when created and writes health, mana and
 * experience back to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    //singleton
    public static PlayerStats Instance;

   
    /// <summary>
    /// Starting values for a new game; ResetPlayer restores only current health.
    /// </summary>
    public int PlayerMaxHealth { get; set; } = 10;
    public int PlayerCurrentHealth { get; set; } = 10;
    public Damage PlayerAttack { get; set; } = new Damage(1, 0, 0, 0);
    public int Evasion { get; set; } = 10;
    public int Accuracy { get; set; } = 100;
    public int CurrentMana { get; set; } = 10;
    public int MaxMana { get; set; } = 10;
    public int CurrentLevel { get; set; } = 1;
    public int CurrentExp { get; set; }
    public int MaxExp { get; set; } = 100;
    public int Strenght { get; set; } = 1;
    public int Persception { get; set; } = 1;
    public int Agility { get; set; } = 1;
    public int Intelligence { get; set; } = 1;
    public int Charisma { get; set; } = 1;

    public List<Spell> spellList = new List<Spell>();
    public InventoryObject inventory;
    private float playerWorldPositionX;
    private float playerWorldPositionY;
    public bool positionSaved;
    public bool escaped;

    /// <summary>
    /// Battle reads both in Start; the ID is the key under which a win is tagged in WorldData.
    /// </summary>
    public Enemy enemyEncounter;
    public string enemyEncounterID;


    

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }else if (Instance != this)
        {
            Destroy(gameObject);
        }
       
    }

    /// <summary>
    /// Appends the three global spells, so GlobalSpellList must have run its Awake first. The
    /// copies from Instance change nothing when this object is the Instance.
    /// </summary>
    private void Start()
    {
        PlayerMaxHealth = Instance.PlayerMaxHealth;
        PlayerCurrentHealth = Instance.PlayerCurrentHealth;
        PlayerAttack = Instance.PlayerAttack;
        Evasion = Instance.Evasion;
        Accuracy = Instance.Accuracy;
        CurrentLevel = Instance.CurrentLevel;
        CurrentExp = Instance.CurrentExp;
        MaxExp = Instance.MaxExp;

        spellList.Add(GlobalSpellList.Instance.fireball);
        spellList.Add(GlobalSpellList.Instance.thunder);
        spellList.Add(GlobalSpellList.Instance.heal);
    }

    /// <summary>
    /// Empties the inventory asset's slot list when the application quits.
    /// </summary>
    private void OnApplicationQuit()
    {
        inventory.Container.Items.Clear();
    }

    //saves player stats
    public void SavePlayer()
    {
        Instance.PlayerMaxHealth = PlayerMaxHealth;
        Instance.PlayerCurrentHealth = PlayerCurrentHealth;
        Instance.PlayerAttack = PlayerAttack;
        Instance.Evasion = Evasion;
        Instance.Accuracy = Accuracy;
        Instance.spellList = spellList;
        Instance.CurrentLevel = CurrentLevel;
        Instance.CurrentExp = CurrentExp;
        Instance.MaxExp = MaxExp;
        Instance.MaxMana = MaxMana;
        Instance.CurrentMana = CurrentMana;
    }

    //resets player to full health
    public void ResetPlayer()
    {
        Instance.PlayerCurrentHealth = 10;
    }

    public int GetSpellListSize()
    {
        return spellList.Count;
    }

    public float GetPlayerWorldPostionX()
    {
        return playerWorldPositionX;
    }

    public float GetPlayerWorldPositionY()
    {
        return playerWorldPositionY;
    }

    public bool GetPositionSaved()
    {
        return positionSaved;
    }

    public void SetEscaped(bool b)
    {
        escaped = b;
    }

    public bool GetEscaped()
    {
        return escaped;
    }

    /// <summary>
    /// Also sets positionSaved, which GetPositionSaved reports.
    /// </summary>
    public void SaveWorldPosition(float posX, float posY)
    {
        playerWorldPositionX = posX;
        playerWorldPositionY = posY;
        positionSaved = true;
    }

    /// <summary>
    /// Uses the same formula as Battle.LevelUp: 100 per level, so level 3 gives 300.
    /// </summary>
    public void updateMaxExp()
    {
        MaxExp = 100 * CurrentLevel;
    }
 
}
