using UnityEngine;
using System;

[DisallowMultipleComponent]
public class UniqueID : MonoBehaviour
{
    [SerializeField]
    private string objectGUID = "";

    //public accessor for our guid
    public string GUID
    {
        get { return objectGUID; }
    }

    //Only called in the editor, generates a GUID
    void OnValidate()
    {
        //Don't regenerate UUID for valid ones unless absolutly needed, as for a copy sharing another's GUID
        if (objectGUID == null || objectGUID.Length <= 0 || Array.Exists(FindObjectsOfType<UniqueID>(), other => other != this && other.objectGUID == objectGUID))
        {
            objectGUID = Guid.NewGuid().ToString();
            Debug.Log("New Object GUID created for GameObject " + gameObject.name);
        }
    }
}
