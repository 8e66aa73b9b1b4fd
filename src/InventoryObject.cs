/*
 * Keeps a stack-based inventory in a ScriptableObject and saves or loads it as JSON under the
 * persistent data path. Slots hold an item ID next to the item reference; after loading,
 * OnAfterDeserialize resolves each ID through the item database, so that database's Id numbering
 * must match what was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

 [CreateAssetMenu(fileName = "New Inventory", menuName = "Inventory System/Inventory")]
 public class InventoryObject : ScriptableObject, ISerializationCallbackReceiver
 {
     public string savePath;
     public ItemDatabaseObject database;
     public Inventory Container;
 
     /// <summary>
     /// Merges into the first slot with the same item Id; otherwise a new slot is appended.
     /// </summary>
     public void AddItem(ItemObject _item, int _amount)
     {
        for(var i = 0; i < Container.Items.Count; i++)
        {
            if(Container.Items[i].item.Id == _item.Id)
            {
                Container.Items[i].AddAmount(_amount);
                return;
            }
        }
        Container.Items.Add(new InventorySlot(_item.Id, _item, _amount));
     }

    /// <summary>
    /// Returns 1 after taking one from a stack larger than one, and 0 after removing a slot holding
    /// one or fewer. It also returns 1 when no slot matches.
    /// </summary>
    public int RemoveItem(int id)
    {
        for (var i = 0; i < Container.Items.Count; i++)
         {
             if (Container.Items[i].item.Id == id && Container.Items[i].amount > 1)
             {
                Container.Items[i].RemoveAmount(1);
                return 1;
            }
            else if(Container.Items[i].item.Id == id)
            {
                Container.Items.Remove(Container.Items[i]);
                return 0;
            }
         }
        return 1;
    }
    
    [ContextMenu("Save")]
    public void Save()
    {
        // savePath is appended to the persistent path as is, so it must carry its own leading
        // separator.
        string jsonData = JsonUtility.ToJson(this, true);
        File.WriteAllText(Application.persistentDataPath + savePath, jsonData);
    }

    [ContextMenu("Load")]
    public void Load()
    {
        // Does nothing when no save file exists, leaving the current contents in place.
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(Application.persistentDataPath + savePath), this);
        }
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        Container = new Inventory();
    }
     /// <summary>
     /// Saved slots keep only the ID as data that can be resolved later, so the item reference is
     /// looked up again. An ID missing from the database makes the dictionary lookup throw.
     /// </summary>
     public void OnAfterDeserialize()
     {
        for(int i = 0; i < Container.Items.Count; i++)
         {
             Container.Items[i].item = database.GetItem[Container.Items[i].ID];
         }
     }
 
     public void OnBeforeSerialize()
     {
     }
 }
 
 [System.Serializable]
 public class Inventory
 {
     public List<InventorySlot> Items = new List<InventorySlot>();
 }
 
 [System.Serializable]
 public class InventorySlot
 {
     public int ID;
     public ItemObject item;
     public int amount;
     public InventorySlot(int id, ItemObject _item, int _amount)
     {
         ID = id;
         item = _item;
         amount = _amount;
     }
     public void AddAmount(int value)
     {
         amount += value;
     }
     public void RemoveAmount(int value)
     {
         amount -= value;
     }
 }
