/*
 * Component that pairs an ItemObject with an integer identifier.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    public ItemObject item;
    public int itemID;
}
