/*
 * Bundles the physical, heat, cold and healing amounts of one hit; the values are fixed at
 * construction and read through getters by the resistance checks.
 */
using UnityEngine;

public class Damage 
{
    private int physicalDamage;
    private int heatDamage;
    private int coldDamage;
    private int heal;

    public Damage(int physicalDamage, int heatDamage, int coldDamage, int heal)
    {
        this.physicalDamage = physicalDamage;
        this.heatDamage = heatDamage;
        this.coldDamage = coldDamage;
        this.heal = heal;
    }

    public int GetPhysicalDamage()
    {
        return physicalDamage;
    }

    public int GetHeatDamage()
    {
        return heatDamage;
    }

    public int GetColdDamage()
    {
        return coldDamage;
    }

    public int GetHeal()
    {
        return heal;
    }

}
