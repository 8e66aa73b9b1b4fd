/*
 * Categories of inventory items; StatusUI only acts on Potion when clicked.
 */
using UnityEngine;

public enum ItemType
{
    Potion,
    Weapon
}
