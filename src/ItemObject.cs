using UnityEngine;

/// <summary>
/// Abstract base for item assets, giving each an Id, a sprite, a type and a description.
/// </summary>
public abstract class ItemObject : ScriptableObject
{
     public int Id;
     public Sprite sprite;
     public ItemType type;

     [TextArea(15,20)]
     public string description;
 }
