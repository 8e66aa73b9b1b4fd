using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// World state kept per object ID; tags may repeat, since AddTag does not check for duplicates.
/// </summary>
[System.Serializable]
public class UniqueIDData
{
    //this stores the dynamic state of the objects with associated GUID
    //in this case, we just store a list of tags. but you could store floats, ints, or nested collections
    //if you require a more complex data structure
    private List<string> tags { get; } = new List<string>();

    //query if an objects is tagged with the given tag
    public bool ContainsTag(string tag)
    {
        return tags.Contains(tag);
    }

    //used to mark an object's state
    public void AddTag(string tag)
    {
        tags.Add(tag);
    }
}
