/*
 * Tracks the player's overworld position, restores it when the scene starts, and hands off to
 * other scenes on enemy contact or the status button. Start places the player at the entrance
 * point after an escape, otherwise at the saved position if one exists. Update mirrors the
 * transform into playerX/playerY every frame, and those copies are what get saved before each
 * scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class WorldPlayer : MonoBehaviour
{
    public float playerX;
    public float playerY;
    public GameObject entrancePoint;

    // Start is called before the first frame update
    void Start()
    {

        if (PlayerStats.Instance.GetEscaped())
        {
            gameObject.transform.position = entrancePoint.transform.position;
            // Clearing the flag means a later Start takes the saved-position path instead.
            PlayerStats.Instance.SetEscaped(false);
        }
        else if (PlayerStats.Instance.GetPositionSaved())
        {
            LoadWorldPlayerPostition();
        }
    }

    // Update is called once per frame
    void Update()
    {
        playerX = gameObject.transform.position.x;
        playerY = gameObject.transform.position.y;
    }

    public void LoadWorldPlayerPostition()
    {
        playerX = PlayerStats.Instance.GetPlayerWorldPostionX();
        playerY = PlayerStats.Instance.GetPlayerWorldPositionY();
        gameObject.transform.position = new Vector2(playerX, playerY);

    }

    public void Escape()
    {
        gameObject.transform.position = entrancePoint.transform.position;        
    }



    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            PlayerStats.Instance.SaveWorldPosition(playerX, playerY);
            PlayerStats.Instance.enemyEncounter = collision.gameObject.GetComponent<WorldEnemy>().enemy;
            // The encountered enemy and its GUID are stored on PlayerStats before the scene at
            // build index 2 is loaded.
            PlayerStats.Instance.enemyEncounterID = collision.gameObject.GetComponent<UniqueID>().GUID;
            Debug.Log("Enemy Added");
            SceneManager.LoadScene(2);
        } else if (collision.gameObject.tag == "Item")
        {
            PlayerStats.Instance.inventory.AddItem(collision.gameObject.GetComponent<WorldItem>().itemData, 1);
            // Tagging the record dead makes WorldItem destroy this pickup at Start whenever its
            // record is read again.
            collision.gameObject.GetComponent<WorldItem>().AddTag("dead");
            Debug.Log("Potion added");
            Destroy(collision.gameObject);
        }
    }


    public void StatusButton()
    {
        PlayerStats.Instance.SavePlayer();
        PlayerStats.Instance.SaveWorldPosition(playerX, playerY);
        StatusUI.StatusButtonClicked = true;
        SceneManager.LoadScene(3);
    }
}
