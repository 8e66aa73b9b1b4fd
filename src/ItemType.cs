using UnityEngine;

/// <summary>
/// StatusUI compares the enum name as a string, so renaming Potion stops potions from being used.
/// </summary>
public enum ItemType
{
    Potion,
    Weapon
}
