/*
 * Holds the three spell assets in a singleton that survives scene loads; PlayerStats.Start adds
 * them to the player's spell list.
 */
using UnityEngine;

public class GlobalSpellList : MonoBehaviour
{

    public static GlobalSpellList Instance;

    public Spell fireball;
    public Spell thunder;
    public Spell heal;


    /// <summary>
    /// Keeps the first instance across scene loads and destroys any later copy, so Instance refers
    /// to one object.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
}
