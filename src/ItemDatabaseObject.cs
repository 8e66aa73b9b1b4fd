/*
 * Rebuilds two lookup tables between items and integer IDs every time the asset is deserialized,
 * numbering items by their position in the array.
 */
using System.Collections.Generic;
using UnityEngine;

 [CreateAssetMenu(fileName = "New Item Database", menuName = "Inventory System/Item Database")]
 public class ItemDatabaseObject : ScriptableObject, ISerializationCallbackReceiver
 {
     public ItemObject[] Items;
     public Dictionary<ItemObject, int> GetId = new Dictionary<ItemObject, int>();
     public Dictionary<int, ItemObject> GetItem = new Dictionary<int, ItemObject>();
     
     public void OnAfterDeserialize()
     {
         GetId         = new Dictionary<ItemObject, int>();
         GetItem       = new Dictionary<int, ItemObject>();
        // Each item's Id becomes its array index, so reordering the array renumbers items. The
        // same item listed twice makes GetId.Add throw.
        for (var i = 0; i < Items.Length; i++)
        {
            Items[i].Id = i;
            GetId.Add(Items[i], i);
            GetItem.Add(i, Items[i]);
        }
     }

     public void OnBeforeSerialize()
     {
     }
 }
