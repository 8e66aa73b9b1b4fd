/*
 * Defines an editor-created spell asset; Battle matches buttons to these by asset name and copies
 * their fields when one is chosen.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New spell", menuName = "Spell")]
public class Spell : ScriptableObject
{ 
    public string spellName;
    public int physicalDamage;
    public int heatDamage;
    public int coldDamage;
    public int heal;
    public int accuracy;
    public string element;
    /// <summary>
    /// PlayerAttack acts only on the targets "enemy" and "self".
    /// </summary>
    public string target;
    public int manaCost;
    public AnimatorOverrideController animation;
}
