/*
 * Drives the status and inventory panels: builds one button per inventory slot at start, keeps
 * their amount labels in sync each frame, and applies potion effects to the player's stats when a
 * button is clicked. Two static flags let other scripts ask for a panel; Update acts on each flag
 * once and clears it, filling the status labels from PlayerStats at that moment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatusUI : MonoBehaviour
{
    private InventoryObject inventory;
    /// <summary>
    /// Static, so a value set in another scene before this one loads, as WorldPlayer.StatusButton
    /// does, is still seen by the first Update here.
    /// </summary>
    public static bool StatusButtonClicked { set; get; }
    public static bool InventoryButtonClicked { set; get; }

    private int currentLevel;
    private int currentExp; 
    private int maxExp;
    private int currentHealth;
    private int maxHealth;
    private int currentMana;
    private int maxMana;

    public GameObject statusWindow;
    public GameObject inventoryWindow;
    public GameObject itemButtonPrefab;
    public GameObject panelToAttachButtonsTo;

    public GameObject levelUI;
    public GameObject expUI;
    public GameObject healthUI;
    public GameObject manaUI;

    /// <summary>
    /// One button per slot, keyed by the slot object, so a slot already present gets its label
    /// refreshed instead of a second button.
    /// </summary>
    public Dictionary<InventorySlot, GameObject> inventoryButtonList = new Dictionary<InventorySlot, GameObject>();

    // Start is called before the first frame update
    private void Start()
    {
        CreateInventoryDisplay();
    }

    // Update is called once per frame
    private void Update()
    {      

        // Stats are copied only while this flag is set, so the labels keep that frame's values and
        // miss later changes such as potion use.
        if (StatusButtonClicked)
        {
            statusWindow.SetActive(true);

            currentLevel = PlayerStats.Instance.CurrentLevel;
            currentExp = PlayerStats.Instance.CurrentExp;
            maxExp = PlayerStats.Instance.MaxExp;
            currentHealth = PlayerStats.Instance.PlayerCurrentHealth;
            maxHealth = PlayerStats.Instance.PlayerMaxHealth;
            currentMana = PlayerStats.Instance.CurrentMana;
            maxMana = PlayerStats.Instance.MaxMana;

            levelUI.GetComponent<Text>().text = "Level: " + currentLevel;
            expUI.GetComponent<Text>().text = "Exp: " + currentExp + " / " + maxExp;
            healthUI.GetComponent<Text>().text = "Health: " + currentHealth + " / " + maxHealth;
            manaUI.GetComponent<Text>().text = "Mana: " + currentMana + " / " + maxMana;


            StatusButtonClicked = false;
        }
        if (InventoryButtonClicked)
        {
            inventoryWindow.SetActive(true);
            InventoryButtonClicked = false;
        }
        // Runs every frame whether or not a window is open, so slots added to the container get
        // buttons on the next frame.
        UpdateInventoryDisplay();
    }

    public void UpdateInventoryDisplay()
    {
        for (int i = 0; i < inventory.Container.Items.Count; ++i)
        {
            InventorySlot slot = inventory.Container.Items[i];
            if (inventoryButtonList.ContainsKey(slot))
            {
                // Child 1 of the prefab holds the amount text and child 0 the item name, matching
                // the construction below.
                inventoryButtonList[inventory.Container.Items[i]].transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
            }
            else
            {
                var button = Instantiate(itemButtonPrefab);
                button.transform.SetParent(panelToAttachButtonsTo.transform);
                button.transform.GetChild(0).GetComponent<Text>().text = slot.item.name;
                button.transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
                // Name and amount are passed along, but the handler identifies the item only
                // through the itemID stored on the button.
                button.GetComponent<Button>().onClick.AddListener(() => ItemButtonOnClick(slot.item.name, slot.amount, button));
                button.GetComponent<Button>().image.sprite = inventory.database.GetItem[slot.item.Id].sprite;
                button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                inventoryButtonList.Add(slot, button);

            }
        }
    }

    public void CreateInventoryDisplay()
    {
        inventory = PlayerStats.Instance.inventory;
        inventoryWindow.SetActive(true);
        foreach (InventorySlot slot in inventory.Container.Items)
        {
            var button = Instantiate(itemButtonPrefab);
            button.transform.SetParent(panelToAttachButtonsTo.transform);
            button.transform.GetChild(0).GetComponent<Text>().text = slot.item.name;
            button.transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
            button.GetComponent<Button>().onClick.AddListener(() => ItemButtonOnClick(slot.item.name, slot.amount, button));
            button.GetComponent<Button>().image.sprite = inventory.database.GetItem[slot.item.Id].sprite;
            button.GetComponent<InventoryItem>().itemID = slot.item.Id;
            inventoryButtonList.Add(slot, button);

        }
        // Both windows end up inactive after building, so the scene starts with neither panel
        // shown until a flag or button opens one.
        inventoryWindow.SetActive(false);
        statusWindow.SetActive(false);
    }

    /// <summary>
    /// Compares each slot's ID with the button's itemID; a matching Potion is used, any other item
    /// type does nothing on click.
    /// </summary>
    private void ItemButtonOnClick(string name, int amount, GameObject button)
    {
        for (int i = 0; i < inventory.Container.Items.Count; ++i)
        {
            InventorySlot slot = inventory.Container.Items[i];
            int id = slot.ID;
            if (id == button.GetComponent<InventoryItem>().itemID)
            {
                if (slot.item.type == ItemType.Potion)
                {
                    usePotion(button, id);
                }                
            }
        }
    }

    private void usePotion(GameObject button, int id)
    {
        // The id indexes database.Items and the entry is cast to PotionObject; callers only pass
        // ids of slots whose item type is Potion.
        PotionObject usedPotion = (PotionObject)inventory.database.Items[id];
        int health = usedPotion.restoredHealth;
        int mana = usedPotion.restoredMana;
        int exp = usedPotion.exp;

        Debug.Log("Übergebene id :" + id);

        // Health and mana are clamped to their maxima after adding, e.g. 90 of 100 health plus 25
        // gives 100; experience is added without a cap here.
        PlayerStats.Instance.PlayerCurrentHealth += health;
        if (PlayerStats.Instance.PlayerCurrentHealth > PlayerStats.Instance.PlayerMaxHealth)
        {
            PlayerStats.Instance.PlayerCurrentHealth = PlayerStats.Instance.PlayerMaxHealth;
        }

        PlayerStats.Instance.CurrentMana += mana;
        if (PlayerStats.Instance.CurrentMana > PlayerStats.Instance.MaxMana)
        {
            PlayerStats.Instance.CurrentMana = PlayerStats.Instance.MaxMana;
        }

        PlayerStats.Instance.CurrentExp += exp;

        // The button is destroyed only when RemoveItem returns 0; otherwise it stays and the next
        // UpdateInventoryDisplay refreshes its amount label.
        if (inventory.RemoveItem(id) == 0)
        {
            Destroy(button);
        }
    }

    public void BackButton()
    {
        SceneManager.LoadScene(1);
    }

    public void InventoryButton()
    {
        statusWindow.SetActive(false);
        inventoryWindow.SetActive(true);
        StatusUI.InventoryButtonClicked = true;
    }
    public void StatusButton()
    {
        inventoryWindow.SetActive(false);
        statusWindow.SetActive(true);
        StatusUI.StatusButtonClicked = true;
    }

    public void SaveButton()
    {
        inventory.Save();
        Debug.Log("Inventory Saved");
    }

    public void LoadButton()
    {
        inventory.Load();
        Debug.Log("Inventory Loaded");
    }

    public void ExitButton()
    {
        Application.Quit();        
        Debug.Log("Exit Application");
    }
}
