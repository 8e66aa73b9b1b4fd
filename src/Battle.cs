/*
 * Runs a turn-based fight between the player and the enemy stored in PlayerStats.Instance, drawing
 * the screen text, animations and buttons. Start copies the enemy's stats into private fields and
 * builds one button per spell; button handlers set flags that BattleSystem, started from Update
 * each frame, waits on before resolving a turn. Each turn runs PlayerAttack and EnemyAttack in the
 * order chosen by Initiative, and both write their result through the shared damageAfterRes field
 * filled by the ResistanceCheck methods. A win grants experience, may level the player, saves
 * health and tags the encounter dead before loading scene 1. A loss resets health and loads scene
 * 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;


public class Battle : MonoBehaviour
{
    //player Resistance setup
    int playerHeatResistance = 0;
    int playerColdResistance = 0;

    public AnimatorOverrideController attackAnimation;

    public List<int> test;
    
    //enemy statblock setup
    string enemyID;
    /// <summary>
    /// Filled once in Start from the encounter asset; health is copied into enemyCurrentHealth, so
    /// damage changes only this field and not the asset.
    /// </summary>
    private Enemy enemy;
    private string enemyName;
    private int enemyMaxHealth;
    private int enemyCurrentHealth;
    private int enemyEvasion;
    private int enemySpeed;
    private int enemyArmor;
    private int enemyHeatResistance;
    private int enemyColdResistance;
    private int enemyExp;
    private EnemyAttack enemyAttack1;
    private EnemyAttack enemyAttack2;
    private EnemyAttack enemyAttack3;
    private EnemyAttack enemyAttack4;
    private EnemyAttack selectedEnemyAttack;
    //------------------------------------

    //player stats setup
    private int playerMaxHealth = PlayerStats.Instance.PlayerMaxHealth;
    private int playerCurrentHealth = PlayerStats.Instance.PlayerCurrentHealth;
    private Damage playerAttackDamage = PlayerStats.Instance.PlayerAttack;
    private int playerEvasion = PlayerStats.Instance.Evasion;
    private int playerAccuracy = PlayerStats.Instance.Accuracy;
    /// <summary>
    /// Fixed values. Initiative compares playerSpeed with the enemy's speed, and
    /// ResistanceCheckPlayer subtracts playerArmor from physical hits.
    /// </summary>
    private int playerSpeed = 10;
    private int playerArmor = 1;

    //spell setup
    private int spellAccuracy;
    private Damage spellDamage;
    private string spellName;
    private string spellTarget;
    private string spellDamageType;
    private int manaCost;
    private int playerMaxMana = PlayerStats.Instance.MaxMana;
    private int currentMana = PlayerStats.Instance.CurrentMana;
    private int maxMana = PlayerStats.Instance.MaxMana;
    private AnimatorOverrideController spellAnimation;
    List<Spell> spellList = PlayerStats.Instance.spellList;
    //-----------------------------------

    //ui setup
    public GameObject playerHealthUI;
    public GameObject enemyHealthUI;
    public GameObject manaUI;
    public GameObject actionTextPanel;
    public GameObject actionText;
    public GameObject enemySpriteAnimation;
    public GameObject playerSpriteAnimation;
    public GameObject buttons;
    public GameObject magicWindow;
    public GameObject enemyNameUI;
    public GameObject spellButtonPrefab;
    public GameObject panelToAttachSpellButtonsTo;

    /// <summary>
    /// Shared result slot. ResistanceCheckPlayer and ResistanceCheckEnemy write it, and the caller
    /// reads it on the very next lines.
    /// </summary>
    private int damageAfterRes;
    private string playerHealthText;
    private string enemyHealthText;


    /// <summary>
    /// Set by AttackButton and SpellButtonOnClick, and cleared by BattleSystem once a turn starts;
    /// attackIsSpell tells PlayerAttack which branch to run.
    /// </summary>
    private bool attackButtonClicked;
    private bool spellButtonClicked;
    private bool attackIsSpell;

    /// <summary>
    /// Zero means the player acts first, one means the enemy does; Initiative rewrites it every
    /// frame.
    /// </summary>
    private int firstTurn;


    public GameObject enemySprite;

    void Start()
    {
        enemyID = PlayerStats.Instance.enemyEncounterID;
        enemy = PlayerStats.Instance.enemyEncounter;
        enemySprite.GetComponent<Image>().sprite = enemy.sprite;
        enemyName = enemy.EnemyName;
        enemyMaxHealth = enemy.maxHealth;
        enemyCurrentHealth = enemy.currentHealth;
        enemyEvasion = enemy.evasion;
        enemySpeed = enemy.speed;
        enemyArmor = enemy.armor;
        enemyHeatResistance = enemy.heatResistance;
        enemyColdResistance = enemy.coldResistance;
        enemyExp = enemy.exp;
        enemyAttack1 = enemy.attack1;
        enemyAttack2 = enemy.attack2;
        enemyAttack3 = enemy.attack3;
        enemyAttack4 = enemy.attack4;

        // Builds one button per entry in the player's spell list, parented under the given panel
        // and labelled with the spell's display name.
        for(int i = 0; i < PlayerStats.Instance.GetSpellListSize(); i++)
        {
            GameObject spellButton = Instantiate(spellButtonPrefab);
            spellButton.transform.SetParent(panelToAttachSpellButtonsTo.transform);
            spellButton.transform.GetChild(0).GetComponent<Text>().text = PlayerStats.Instance.spellList[i].spellName;

            // A fresh local is made on each pass so every click handler captures its own asset
            // name instead of the shared loop counter.
            string spellAssetName = PlayerStats.Instance.spellList[i].name;
            spellButton.GetComponent<Button>().onClick.AddListener(delegate { SpellButtonOnClick(spellAssetName); });
        }
    }

    /// <summary>
    /// Each frame redraws the text, checks for player death, recomputes turn order and, while both
    /// sides live, starts BattleSystem, which does nothing until a button flag is set.
    /// </summary>
    void Update()
    {
        this.UIText();
        StartCoroutine(PlayerDeath());
        this.Initiative();

        if(enemyCurrentHealth > 0 && playerCurrentHealth > 0)
        {
            StartCoroutine(BattleSystem());
        }

    }

    public void UIText()
    {
        playerHealthText = "Player Health: " + playerCurrentHealth + " / " + playerMaxHealth;
        playerHealthUI.GetComponent<Text>().text = playerHealthText;

        manaUI.GetComponent<Text>().text = "Mana " + currentMana + " / " + maxMana;

        enemyHealthText = "Enemy Health: " + enemyCurrentHealth + " / " + enemyMaxHealth;
        enemyHealthUI.GetComponent<Text>().text = enemyHealthText;
        enemyNameUI.GetComponent<Text>().text = enemyName;
    }

    private IEnumerator BattleSystem()
    {
        switch (firstTurn)
        {
            //player attacks first
            case 0:
                // The turn only resolves after the player has chosen an action.
                if (attackButtonClicked || spellButtonClicked)
                {
                    actionTextPanel.SetActive(true);
                    this.PlayerAttack();
                    // The flags are cleared before the first wait, so routines started on later
                    // frames see no pending input and return at once.
                    attackButtonClicked = false;
                    spellButtonClicked = false;
                    buttons.SetActive(false);
                    yield return new WaitForSeconds(2.0f);
                    enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                    enemySpriteAnimation.SetActive(false);

                    // On a kill the steps run in order with two-second pauses: experience, a
                    // possible level up, the win message and save, then scene 1.
                    if (enemyCurrentHealth <= 0)
                    {
                        this.GainExp();
                        yield return new WaitForSeconds(2.0f);

                        if (PlayerStats.Instance.CurrentExp >= PlayerStats.Instance.MaxExp)
                        {
                            this.LevelUp();
                            yield return new WaitForSeconds(2.0f);
                        }

                        this.EnemyDeath();
                        yield return new WaitForSeconds(2.0f);
                        SceneManager.LoadScene(1);
                    }

                    else
                    {
                        // A surviving enemy strikes back within the same turn.
                        this.EnemyAttack();
                    }



                    // After the counterattack's pause, the animations and text panel are hidden
                    // and the action buttons return.
                    yield return new WaitForSeconds(2.0f);
                    playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                    playerSpriteAnimation.SetActive(false);
                    actionTextPanel.SetActive(false);
                    buttons.SetActive(true);
                }

                break;

            //enemy attacks first
            case 1:
                // The enemy acts first here, then the player, with a two-second pause after each.
                if (attackButtonClicked || spellButtonClicked)
                {
                    actionTextPanel.SetActive(true);
                    this.EnemyAttack();
                    attackButtonClicked = false;
                    spellButtonClicked = false;
                    buttons.SetActive(false);
                    yield return new WaitForSeconds(2.0f);

                    //disable enemy animation
                    playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                    playerSpriteAnimation.SetActive(false);

                    this.PlayerAttack();

                    yield return new WaitForSeconds(2.0f);


                    enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                    playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                    enemySpriteAnimation.SetActive(false);
                    actionTextPanel.SetActive(false);
                    // A killed enemy leaves the buttons hidden until the win is recorded.
                    buttons.SetActive(enemyCurrentHealth > 0);

                    // The same win sequence as the player-first case, run after both actions.
                    if(enemyCurrentHealth <= 0)
                    {
                        this.GainExp();
                        yield return new WaitForSeconds(2.0f);

                        if (PlayerStats.Instance.CurrentExp >= PlayerStats.Instance.MaxExp)
                        {
                            this.LevelUp();
                            yield return new WaitForSeconds(2.0f);
                        }

                        this.EnemyDeath();
                        yield return new WaitForSeconds(2.0f);
                        SceneManager.LoadScene(1);
                    }
                }
                  
                break;
        }
    }

    //escapes battle and returns to world
    public void Escape()
    {
        PlayerStats.Instance.PlayerCurrentHealth = playerCurrentHealth;
        PlayerStats.Instance.SavePlayer();
        PlayerStats.Instance.SetEscaped(true);
        SceneManager.LoadScene(1);
     
    }

    /// <summary>
    /// Finds the spell by its asset name, not its display name, and copies its stats into the spell
    /// fields. With duplicate names the last match wins, and with no match the fields keep the
    /// previous spell's values.
    /// </summary>
    private void SpellButtonOnClick(string name)
    {
        foreach(Spell spell in spellList)
        {
            if (spell.name == name)
            {
                spellDamage = new Damage(spell.physicalDamage, spell.heatDamage, spell.coldDamage, spell.heal);
                spellAccuracy = spell.accuracy;
                spellName = spell.spellName;
                spellTarget = spell.target;
                spellDamageType = spell.element;
                spellAnimation = spell.animation;
                manaCost = spell.manaCost;
            }
        }

        // Example: a cost of 5 against 3 mana shows the warning and sets no flag, so no turn
        // happens.
        if (manaCost > currentMana)
        {
            StartCoroutine(lowManaText());
        }
        else
        {
            spellButtonClicked = true;
            attackIsSpell = true;
            magicWindow.SetActive(false);
        }
            

      
    }

    /// <summary>
    /// Shows the warning for one second with the buttons hidden, then restores the buttons.
    /// </summary>
    private IEnumerator lowManaText()
    {
        magicWindow.SetActive(false);
        buttons.SetActive(false);
        actionTextPanel.SetActive(true);
        actionText.GetComponent<Text>().text = "You dont have enought Mana";
        yield return new WaitForSeconds(1.0f);
        actionTextPanel.SetActive(false);
        buttons.SetActive(true);

    }

    /// <summary>
    /// Branches on attackIsSpell and the spell's target string. A spell whose target is neither
    /// "enemy" nor "self" does nothing.
    /// </summary>
    public void PlayerAttack()
    {
        if (!attackIsSpell)
        {


            // Random.Range with ints excludes the upper bound. Accuracy 100 against evasion 10
            // rolls 1 to 99, so rolls 1 to 9 miss, which is 9 of 99 outcomes.
            if (UnityEngine.Random.Range(1, playerAccuracy) < enemyEvasion)
            {

                enemySpriteAnimation.SetActive(true);
                this.SetPlayerAnimation(attackAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionText.GetComponent<Text>().text = "Your attack missed ";
            }
            else
            {
                ResistanceCheckEnemy(playerAttackDamage);
                enemyCurrentHealth = enemyCurrentHealth - damageAfterRes;
                enemySpriteAnimation.SetActive(true);
                this.SetPlayerAnimation(attackAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionText.GetComponent<Text>().text = "You deal " + damageAfterRes + " damage ";
            }
        }

        else if(attackIsSpell && spellTarget == "enemy")
        {
            // Mana is spent even if the spell misses; it is floored at zero and written to
            // PlayerStats at once, so it persists without a save.
            currentMana = currentMana - manaCost;
            if(currentMana < 0)
            {
                currentMana = 0;
            }

            PlayerStats.Instance.CurrentMana = currentMana;
            

            // Uses the same miss roll as a weapon hit, but with the spell's own accuracy.
            if (UnityEngine.Random.Range(1, spellAccuracy) < enemyEvasion)
            {

                enemySpriteAnimation.SetActive(true);
                this.SetPlayerAnimation(spellAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionText.GetComponent<Text>().text = "Your " + spellName + " missed ";
            }
            else
            {
                enemySpriteAnimation.SetActive(true);
                this.SetPlayerAnimation(spellAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                this.ResistanceCheckEnemy(spellDamage);
                enemyCurrentHealth = enemyCurrentHealth - damageAfterRes;
                actionText.GetComponent<Text>().text = "You deal " + damageAfterRes + " damage with " + spellName;
            }
        }

        else if (attackIsSpell && spellTarget == "self")
        {
            currentMana = currentMana - manaCost;
            if (currentMana < 0)
            {
                currentMana = 0;
            }

            PlayerStats.Instance.CurrentMana = currentMana;

            playerSpriteAnimation.SetActive(true);
            this.SetEnemyAnimation(spellAnimation);
            playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
            // ResistanceCheckEnemy sums every component and adds heal unreduced. A pure heal of 5
            // on 8 of 10 health gives 13, which is then cut back to 10.
            this.ResistanceCheckEnemy(spellDamage);
            playerCurrentHealth = playerCurrentHealth + damageAfterRes;

            if(playerCurrentHealth > playerMaxHealth)
            {
                // Clamps to max health.
                playerCurrentHealth = playerMaxHealth;
            }
            actionText.GetComponent<Text>().text = "You heal yourself for " + damageAfterRes;

        }
    }

    /// <summary>
    /// Only attack1 and attack2 are used. Range(1,100) yields 1 to 99, so 49 of 99 rolls pick
    /// attack1.
    /// </summary>
    public void EnemyAttackSelect()
    {
        if (UnityEngine.Random.Range(1,100) < 50)
        {
            selectedEnemyAttack = enemyAttack1;
        }else
            selectedEnemyAttack = enemyAttack2;
    }

    public void EnemyAttack()
    {
        this.EnemyAttackSelect();

        // The same exclusive-bound roll as the player's: an attack accuracy of 50 against evasion
        // 10 misses on rolls 1 to 9 of 1 to 49.
        if(UnityEngine.Random.Range(1,selectedEnemyAttack.accuracy) < playerEvasion)
        {
            actionText.GetComponent<Text>().text = "The Enemies Attack Missed ";
            playerSpriteAnimation.SetActive(true);
            this.SetEnemyAnimation(selectedEnemyAttack.animation);
            playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
        } else
        {          
            // The attack asset's four values are packed into a Damage, then reduced by the
            // player's armor and resistances.
            Damage enemyDamage = new Damage(selectedEnemyAttack.physicalDamage, selectedEnemyAttack.heatDamage, selectedEnemyAttack.coldDamage, selectedEnemyAttack.heal);
            this.ResistanceCheckPlayer(enemyDamage);
            playerSpriteAnimation.SetActive(true);
            this.SetEnemyAnimation(selectedEnemyAttack.animation);
            playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
            actionText.GetComponent<Text>().text = "The Enemy attacks you with " + selectedEnemyAttack.atttackName + " and deals " + damageAfterRes + " damage ";
            playerCurrentHealth = playerCurrentHealth - damageAfterRes;
        }
    }

    public void AttackButton()
    {
        attackButtonClicked = true;
        attackIsSpell = false;
    }

    public void MagicButton()
    {
        magicWindow.SetActive(true);
    }

    /// <summary>
    /// Started every frame, but it acts only once health is zero or below. It shows the death text,
    /// waits one second, sets health back to 10 and loads scene 0.
    /// </summary>
    private IEnumerator PlayerDeath()
    {
        if(playerCurrentHealth <= 0)
        {
            StopCoroutine("BattleSystem");
            buttons.SetActive(false);
            actionTextPanel.SetActive(true);
            actionText.GetComponent<Text>().text = "Youre Dead";
            playerSpriteAnimation.SetActive(false);
            enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
            yield return new WaitForSeconds(1.0f);
            PlayerStats.Instance.ResetPlayer();
            SceneManager.LoadScene(0);
        }
    }

    /// <summary>
    /// Adds the enemy's exp to the persistent total; LevelUp compares that total with MaxExp
    /// afterwards.
    /// </summary>
    public void GainExp()
    {
        actionText.GetComponent<Text>().text = "You gain " + enemyExp + " Experience";
        PlayerStats.Instance.CurrentExp = PlayerStats.Instance.CurrentExp + enemyExp;
    }

    /// <summary>
    /// Experience is reset to zero, so any surplus is dropped. Example: going from level 1 to 2
    /// sets MaxExp to 200 and raises max health by 5 on PlayerStats.
    /// </summary>
    public void LevelUp()
    {
        actionText.GetComponent<Text>().text = "You gain a new Level";
        PlayerStats.Instance.CurrentExp = 0;
        PlayerStats.Instance.CurrentLevel++;
        PlayerStats.Instance.MaxExp = 100*PlayerStats.Instance.CurrentLevel;
        PlayerStats.Instance.PlayerMaxHealth = PlayerStats.Instance.PlayerMaxHealth+5;
        
    }

    /// <summary>
    /// Saves the battle's health to PlayerStats and tags the encounter's ID "dead" in WorldData;
    /// GetObjectData creates the entry if it does not exist yet.
    /// </summary>
    public void EnemyDeath()
    {
        if (enemyCurrentHealth <= 0)
        {
            StopCoroutine("BattleSystem");
            enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
            enemySpriteAnimation.SetActive(false);
            buttons.SetActive(false);
            actionTextPanel.SetActive(true);
            actionText.GetComponent<Text>().text = "You Win";
            PlayerStats.Instance.PlayerCurrentHealth = playerCurrentHealth;
            PlayerStats.Instance.SavePlayer();


            WorldData.Instance.GetObjectData(enemyID).AddTag("dead");

           
        }
    }

    /// <summary>
    /// A faster side goes first. On a tie, Range(1,100) gives 1 to 99, and rolls up to 50 (50 of
    /// 99) let the player act first.
    /// </summary>
    public void Initiative()
    {
       
       
        if(playerSpeed > enemySpeed)
        {
            firstTurn = 0;
        }
        else if(playerSpeed < enemySpeed)
        {
            firstTurn = 1;
        }
        else if(playerSpeed == enemySpeed)
        {
            if (UnityEngine.Random.Range(1, 100) <= 50)
            {
                firstTurn = 0;
            }else
                firstTurn = 1;

        }
    }

    /// <summary>
    /// The player's effects play on the enemy sprite object and the enemy's on the player sprite
    /// object, where each hit is shown.
    /// </summary>
    public void SetPlayerAnimation(AnimatorOverrideController controller)
    {
        enemySpriteAnimation.GetComponent<Animator>().runtimeAnimatorController = controller;
    }

    public void SetEnemyAnimation(AnimatorOverrideController controller)
    {
        playerSpriteAnimation.GetComponent<Animator>().runtimeAnimatorController = controller;
    }

    /// <summary>
    /// Armor is a flat cut and resistance a percentage cut, each floored at zero. Example: physical
    /// 3 with armor 1 gives 2; heat 20 with 25% resistance gives 20 - 0.2 × 25 = 15.
    /// </summary>
    public void ResistanceCheckPlayer(Damage damage)
    {
        double tempPhysicalDamage = 0;
        double tempHeatDamage = 0;
        double tempColdDamage = 0;
        double tempHeal = 0;

        tempPhysicalDamage = damage.GetPhysicalDamage() - playerArmor;
        if (tempPhysicalDamage < 0)
        {
            tempPhysicalDamage = 0;
        }

        tempHeatDamage = damage.GetHeatDamage() - ((damage.GetHeatDamage() / 100.0) * playerHeatResistance);
        if (tempHeatDamage < 0)
        {
            tempHeatDamage = 0;
        }

        tempColdDamage = damage.GetColdDamage() - ((damage.GetColdDamage() / 100.0) * playerColdResistance);
        if (tempColdDamage < 0)
        {
            tempColdDamage = 0;
        }

        tempHeal = damage.GetHeal();

        // Each part is truncated on its own before summing, so 7.5 heat counts as 7.
        damageAfterRes = (int)tempPhysicalDamage + (int)tempHeatDamage + (int)tempColdDamage + (int)tempHeal;

    }

    /// <summary>
    /// Mirrors ResistanceCheckPlayer, but uses the enemy's armor and resistances.
    /// </summary>
    public void ResistanceCheckEnemy(Damage damage)
    {
        double tempPhysicalDamage = 0;
        double tempHeatDamage = 0;
        double tempColdDamage = 0;
        double tempHeal = 0;

        tempPhysicalDamage = damage.GetPhysicalDamage() - enemyArmor;
        if (tempPhysicalDamage < 0)
        {
            tempPhysicalDamage = 0;
        }

        tempHeatDamage = damage.GetHeatDamage() - ((damage.GetHeatDamage() / 100.0) * enemyHeatResistance);
        if (tempHeatDamage < 0)
        {
            tempHeatDamage = 0;
        }

        tempColdDamage = damage.GetColdDamage() - ((damage.GetColdDamage() / 100.0) * enemyColdResistance);
        if (tempColdDamage < 0)
        {
            tempColdDamage = 0;
        }

        tempHeal = damage.GetHeal();

        damageAfterRes = (int)tempPhysicalDamage + (int)tempHeatDamage + (int)tempColdDamage + (int)tempHeal;

    }
}
