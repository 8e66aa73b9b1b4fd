/*
 * Links a world enemy to its WorldData record and destroys it at Start if that record carries the
 * dead tag.
 */
using UnityEngine;

[RequireComponent(typeof(UniqueID))]
public class WorldEnemy : MonoBehaviour
{
    private UniqueIDData objectData;

    public Enemy enemy;
    public Sprite battleSprite;

    private void Awake()
    {
        // Fetched in Awake so the record is ready before Start checks it.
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

    public Enemy GetEnemy()
    {
        return enemy;
    }
}
