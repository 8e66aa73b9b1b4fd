/*
 * Defines an editor-created enemy attack asset whose damage values Battle packs into a Damage.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New attack", menuName = "Enemy/EnemyAttack")]
public class EnemyAttack : ScriptableObject
{
    public string atttackName;
    public int physicalDamage;
    public int heatDamage;
    public int coldDamage;
    public int heal;
    public int accuracy;
    public string element;
    public string target;
    public AnimatorOverrideController animation;


}
