/*
 * The player tank's weapon values, taken from the current tank's attribute levels when a shop
 * closes back to the game (and at start).
 */
using UnityEngine;

public class Weapons : MonoBehaviour
{
    public int damage;          // weaponsPercentage at the weapons level
    public int armor;           // armorPercentage at the armour level
    public int attackSpeed;     // the attack speed level

    void Awake()
    {
        PlayerManager.WeaponsScript = this;
    }

    void Start()
    {
        WeaponsChange();
        ArmorsChange();
        AttackSpeedChange();
    }

    public void WeaponsChange()
    {
        PlayerManager.PlayerAttribute a = PlayerManager.playerAttribute[PlayerManager.currentTank];
        damage = a.weaponsPercentage[a.weaponsLevel];
    }

    public void ArmorsChange()
    {
        PlayerManager.PlayerAttribute a = PlayerManager.playerAttribute[PlayerManager.currentTank];
        armor = a.armorPercentage[a.ArmorLevel];
    }

    public void AttackSpeedChange()
    {
        attackSpeed = PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel;
    }
}
