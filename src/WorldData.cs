using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent store of per-object state keyed by UniqueID GUID, kept across scene loads.
/// </summary>
public class WorldData : MonoBehaviour
{
    //singleton static instance
    public static WorldData Instance;

    //dictionary stores generic data instances. the GUID being the key,
    //and our unquie data instances being the data held
    //when loading and saving, we'd want to serialize the values in this dictionary
    IDictionary<string, UniqueIDData> objectDataDict = new Dictionary<string, UniqueIDData>();

    //we do these checks on wake, which shoudl be before startup
    void Awake()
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

    //will try to get an object's data, will create a new object otherwise
    public UniqueIDData GetObjectData(string guid)
    {
        UniqueIDData thisObjectData;
        if (objectDataDict.TryGetValue(guid, out thisObjectData))
        {
            return thisObjectData;
        }
        //if object does not exist in our dictionary, create a new instance and add it
        UniqueIDData newObject = new UniqueIDData();
        objectDataDict.Add(guid, newObject);
        return newObject;
    }

    //helper function
    public UniqueIDData GetObjectData(UniqueID objectID)
    {
        if (objectID == null)
        {
            return null;
        }
        return GetObjectData(objectID.GUID);
    }

    //overload for getting object data by component
    public UniqueIDData GetObjectData(Component component)
    {
        if (component == null)
        {
            return null;
        }
        return GetObjectData(component.GetComponent<UniqueID>());
    }

    //overload for getting object data by gameObject 
    public UniqueIDData GetObjectData(GameObject gameObject)
    {
        if (gameObject == null)
        {
            return null;
        }
        return GetObjectData(gameObject.GetComponent<UniqueID>());
    }
}
