/*
 * Defines an editor-created enemy asset; Battle copies each of its stats into its own fields when
 * a fight starts.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New enemy", menuName = "Enemy/Enemy")]
public class Enemy : ScriptableObject
{
    public Sprite sprite;
    public string EnemyName;
    public int maxHealth;
    public int currentHealth;
    public int evasion;
    public int speed;
    public int armor;
    public int heatResistance;
    public int coldResistance;
    public int exp;
    /// <summary>
    /// Four attack slots exist, but Battle picks only between attack1 and attack2.
    /// </summary>
    public EnemyAttack attack1;
    public EnemyAttack attack2;
    public EnemyAttack attack3;
    public EnemyAttack attack4;

}
