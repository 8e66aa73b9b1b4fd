/*
 * Defines a potion item asset that restores health or mana, grants experience and marks itself
 * with the potion type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Potion", menuName = "Item/Potion")]
public class PotionObject : ItemObject
{
    public int restoredHealth;
    public int restoredMana;
    public int exp;

    public void Awake()
    {
        type = ItemType.Potion;
    }
}
