/*
 * Ties a pickup to its WorldData record and destroys it at Start when that record carries the dead
 * tag, which WorldPlayer adds on pickup.
 */
using UnityEngine;

[RequireComponent(typeof(UniqueID))]
public class WorldItem : MonoBehaviour
{
    private UniqueIDData objectData;

    public ItemObject itemData;
    private void Awake()
    {
        objectData = WorldData.Instance.GetObjectData(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        if (objectData.ContainsTag("dead"))
        {
            Destroy(gameObject);
        }
    }

    public void AddTag(string value)
    {
        objectData.AddTag(value);
    }
}
